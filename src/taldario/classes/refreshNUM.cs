/*
 * Shows the remaining ball count and, once it reaches zero or below, runs the game-over screen.
 * Start looks up the score, camera and game-over objects once and caches them in static fields, so
 * the static refresh can be called without an instance. Start must therefore run before any other
 * call to refreshNUMfunction. At game over, the camera's x position is used as the distance
 * travelled and is compared with the best score stored in PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class refreshNUM : MonoBehaviour
{
    [NonSerialized]
    public static GameObject scoreObject;

    [NonSerialized]
    public static GameObject gameoverBG;

    [NonSerialized]
    public static GameObject bestScoreDisplay;

    [NonSerialized]
    public static GameObject thistimeScoreDisplay;

    [NonSerialized]
    public static GameObject sayitNew;

    [NonSerialized]
    public static GameObject mycam;

    public virtual void Start()
    {
        scoreObject = GameObject.Find("ballsNUM");
        mycam = GameObject.FindWithTag("MainCamera");
        gameoverBG = GameObject.Find("gameoverBG");
        bestScoreDisplay = GameObject.Find("bestScoreDisplay");
        thistimeScoreDisplay = GameObject.Find("thistimeScoreDisplay");
        sayitNew = GameObject.Find("sayitNew");
        refreshNUMfunction();
        // The panel is hidden only after it has been found by name, because GameObject.Find skips
        // inactive objects.
        gameoverBG.SetActive(false);
    }

    public virtual void Update()
    {
    }

    public static void refreshNUMfunction()
    {
        ((TextMesh) scoreObject.GetComponent(typeof(TextMesh))).text = gamecontrol.ballNUM.ToString();
        if (gamecontrol.ballNUM <= 0)
        {
            scoreObject.renderer.enabled = false;
            gameoverBG.SetActive(true);
            ((TextMesh) thistimeScoreDisplay.GetComponent(typeof(TextMesh))).text = "Distance:" + mycam.transform.position.x.ToString("0");
            // The float distance is compared before truncation: at x = 12.7 with a best of 12, 12
            // is stored while the distance text shows 13.
            if (mycam.transform.position.x > PlayerPrefs.GetInt("BestScore"))
            {
                sayitNew.active = true;
                PlayerPrefs.SetInt("BestScore", (int) mycam.transform.position.x);
            }
            else
            {
                sayitNew.active = false;
            }
            ((TextMesh) bestScoreDisplay.GetComponent(typeof(TextMesh))).text = "Best:" + PlayerPrefs.GetInt("BestScore").ToString();
            // A time scale of zero makes Time.deltaTime zero, so deltaTime-driven motion such as
            // spinning and bobbing stops.
            Time.timeScale = 0;
        }
    }

    public virtual void Main()
    {
    }
}
