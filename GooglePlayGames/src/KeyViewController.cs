/*
 * Shows the run's key count: Start finds the child Text and the GameController's GameContoroller,
 * then Update copies GetKeyNumber into that text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The number of keys on screen.
/// </summary>
public class KeyViewController : MonoBehaviour
{
    private Text number;
    private GameContoroller gc;

    void Start()
    {
        number = GetComponentInChildren<Text>();
        gc = GameObject.Find("GameController").GetComponent<GameContoroller>();
    }

    void Update()
    {
        // Rewritten each frame, so keys gained or spent show at once without the controller
        // notifying this view.
        number.text = gc.GetKeyNumber().ToString();
    }
}
