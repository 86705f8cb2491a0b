using System;
using UnityEngine;
using UnityEngine.UI;

public class UIGame : MonoBehaviour
{
    public Text TimeText;
    public Image HpBar;
    public Image ProgressBar;
    public GameObject CompletePanel;
    public WinnerStarsController WinnerStarsController;
    public GameObject LoosePanel;

    public void SetTime(DateTime time)
    {
        TimeText.text = time.ToString("mm:ss");
    }

    public void SetHP(float hp)
    {
        HpBar.fillAmount = hp;
    }

    public void SetProgress(float progress)
    {
        ProgressBar.fillAmount = progress;
    }

    public void Complete(bool win, int stars)
    {
        if (!win)
        {
            Loose();
            return;
        }
        // The panel is shown first: its first activation runs WinnerStarsController.Awake, which
        // turns every star off.
        CompletePanel.SetActive(true);
        WinnerStarsController.SetStars(stars);
        Time.timeScale = 0;
    }

    public void Loose()
    {
        LoosePanel.SetActive(true);
        Time.timeScale = 0;
    }
}
