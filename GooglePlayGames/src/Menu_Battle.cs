/*
 * Battle menu in which a gauge image fills over time and the Start button loads the scene named by
 * its TargetName.
 */
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

public class Menu_Battle : Menu
{
    public Image mGauge;

    public override bool OnButtonPressed(ButtonController iButton)
    {
        if (iButton.name == "Start")
        {
            SceneManager.RequestScene(iButton.TargetName);
            return true;
        }

        return base.OnButtonPressed(iButton);
    }


    protected override void Awake()
    {
        base.Awake();

        // Gauge
        mGauge.fillAmount = 0.0f;
    }

    /// <summary>
    /// Adds 0.001 each frame, and Image.fillAmount is clamped to 0..1, so the gauge is full after
    /// 1000 frames.
    /// </summary>
    private void Update()
    {
        // Gauge
        mGauge.fillAmount += 0.001f;
    }

    protected override void OnBack()
    {
    }
}
