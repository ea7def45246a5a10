/*
 * Pulses a UI element's alpha between 0 and 1 while the alert flag is on, taking one second per
 * fade, and hides it otherwise.
 */
using UnityEngine;

public class Danger : MonoBehaviour {
    public float waitTime = 1f;

    private bool isAlert = false;
    private CanvasRenderer canvasRenderer;
    private float alpha = 0;
    private bool isAddAlpha = true;  
	// Use this for initialization
	void Start () 
    {
        canvasRenderer = gameObject.GetComponent<CanvasRenderer>();
        canvasRenderer.SetColor(new Color(255, 255, 255, alpha));
    }
	
	// Update is called once per frame
	void Update () 
    {
        if(isAlert == true)
        {
            if(isAddAlpha == true)
            {
                if(alpha < 1)
                {
                    alpha += Time.deltaTime;
                }
                // The direction flips on reaching a bound, so alpha can pass 1 or 0 by one frame's
                // deltaTime before it turns.
                if(alpha >= 1)
                {
                    isAddAlpha = !isAddAlpha;
                }
            }
            else 
            {
                if (alpha > 0)
                {
                    alpha -= Time.deltaTime;
                }
                if (alpha <= 0)
                {
                    isAddAlpha = !isAddAlpha;
                }
            }
            canvasRenderer.SetColor(new Color(255, 255, 255, alpha));
        }
        else
        {
            // Turning the alert off hides the element at once, and the next pulse starts from 0.
            alpha = 0; 
            canvasRenderer.SetColor(new Color(255, 255, 255, alpha));
        }
    }

    public void SetIsAlert(bool isalert)
    {
        isAlert = isalert;
    }
}
