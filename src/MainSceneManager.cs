/*
 * Drives the main menu. Escape plays the button sound and calls Common.AskRate. Play shows the
 * loading screen, picks its runner through Loading.Run and then loads the SelectPlayer scene
 * asynchronously. The rate and more-games buttons play the click sound and call into Common.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainSceneManager : MonoBehaviour
{
    [SerializeField]
    private GameObject loadding;

    // Start is called before the first frame update
    void Start()
    {
        loadding.SetActive(false);
        Common.Event("MainStart");
    }

    // Update is called once per frame
    void Update()
    {
        if( Input.GetKeyDown( KeyCode.Escape))
        {
            CommonSound.PlayButton();
            Common.AskRate();
        }
    }

    public void Play()
    {
        loadding.SetActive(true);
        loadding.GetComponent<Loading>().Run();
        CommonSound.PlayButton();
        StartCoroutine(GotoPlay());
        Common.Event("MainEnd");
    }

    IEnumerator GotoPlay()
    {
        // A zero-second wait still puts off the load until after the current frame, once the
        // loading screen has been turned on.
        yield return new WaitForSeconds(0);
        SceneManager.LoadSceneAsync("SelectPlayer");
    }

    public void RateClick() {
        CommonSound.PlayButton();
        Common.OpenRate();
    }

    public void MoreClick() {
        CommonSound.PlayButton();
        Common.Event("MoreGameClick");
    }
}
