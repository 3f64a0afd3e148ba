using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    private GameObject levelNumber;
    /// <summary>
    /// Static, so the choice survives scene loads; it stays true until single player is chosen.
    /// </summary>
    private static bool multi = true;   //True if using multiplayer
    /// <summary>
    /// Set by levelSelect before the fade and read by Start in the next scene for the label.
    /// </summary>
    public static int currentLevel;     //Bookmarks the level the user is at




    void Start()
    {
        //Animation for top fader
        GameObject.Find("Panel").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("Panel").GetComponent<Animator>().SetBool("fadeIn", true);
        if (GameObject.Find("LevelNumber") != null) { 
            GameObject.Find("LevelNumber").GetComponent<Text>().text = "Level " + currentLevel;
        }
    }

    void Update()
    {

    }
    public void Home()
    {
        GameObject.Find("Panel").GetComponent<Animator>().SetBool("fadeOut", true);
        StartCoroutine(SceneFadeOut(0));            //Output to titlescreen
    }
    public void Back()
    {
        GameObject.Find("Panel").GetComponent<Animator>().SetBool("fadeOut", true);
        StartCoroutine(SceneFadeOut(SceneManager.GetActiveScene().buildIndex - 1));         //Move back a level
    }
    public void StartSinglePlayer()
    {
        GameObject.Find("Panel").GetComponent<Animator>().SetBool("fadeOut", true);
        StartCoroutine(SceneFadeOut(SceneManager.GetActiveScene().buildIndex + 1));
        // The flag is set before the load, which the coroutine delays by one second.
        multi = false;      //This allows the program to skip the single player tutorial
    }
    public void StartMultiPlayer()
    {
        GameObject.Find("Panel").GetComponent<Animator>().SetBool("fadeOut", true);
        StartCoroutine(SceneFadeOut(SceneManager.GetActiveScene().buildIndex + 1));

        multi = true;
    }
    public void levelSelect(Text textLevel)
    {
        GameObject.Find("Panel").GetComponent<Animator>().SetBool("fadeOut", true);

        //This is for single player and multiplayer levels respectivly
        int onlyLevel = int.Parse(textLevel.text);  //This is for single player; becuase they can navigate freely
        currentLevel = onlyLevel;                   //This bookmarks the level
        if(!multi){
            // Single player offsets from this scene: menu at index 3 and level 2 load index 5.
            StartCoroutine(SceneFadeOut(SceneManager.GetActiveScene().buildIndex + onlyLevel));     //Tells you level you are going to
        }else{
            int sceneCnt = SceneManager.sceneCountInBuildSettings;          //Count number of scenes
            int endIndex = 0;
            for (int i = 0; i < sceneCnt; i++)
            {
                string scenePath = SceneUtility.GetScenePathByBuildIndex(i);
                string sceneName = System.IO.Path.GetFileNameWithoutExtension(scenePath);
                // If several scenes are named end, the last one wins; with none, endIndex stays 0.
                if (sceneName == "end")            //Get scene with end level; this is used to stop navigation to future level
                {
                    endIndex = i;
                }
            }
            // Multiplayer offsets from the end scene: end at 10 and level 2 load index 12.
            StartCoroutine(SceneFadeOut(onlyLevel + endIndex));
        }
        
    }
    public void Exit()
    {
        Application.Quit();         //Exits the game
    }
    IEnumerator SceneFadeOut(int level)
    {
        GameObject.Find("Panel").GetComponent<Animator>().SetBool("fadeOut", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(level);          //Go to level
    }
}
