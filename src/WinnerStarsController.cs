/*
 * Hides all stars on Awake; SetStars then shows the first starsCount in array order.
 */
using UnityEngine;

public class WinnerStarsController : MonoBehaviour
{
    public GameObject[] Stars;

    void Awake()
    {
        foreach (var star in Stars)
        {
            star.SetActive(false);
        }
    }

    public void SetStars(int starsCount)
    {
        foreach (var star in Stars)
        {
            // A count of 2 lights stars 0 and 1.
            if (--starsCount < 0)
                break;
            star.SetActive(true);
        }
    }
}
