/*
 * Character select screen. The male and female buttons set Common.Sex, then refresh the button
 * sprites and highlight positions. Back returns to MainScene, and Next plays a timed sequence that
 * ends in an asynchronous load of Level1. The chosen sex is read later by Loading,
 * PlayerController and PlayerWeaponController.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelecCharManager : MonoBehaviour
{
    [SerializeField]
    private Image buttonMale;
    [SerializeField]
    private Image buttonFemale;

    [SerializeField]
    private GameObject selectAnimation;
    
    [SerializeField]
    private GameObject tileSelect;
    
    [SerializeField]
    private Sprite[] spritePlayers;

    [SerializeField]
    private GameObject loadingAnimation;
   

    void Start()
    {
        UpdateSprite();
        selectAnimation.SetActive(false);
        loadingAnimation.SetActive(false);
    }

    public void ButtonBackClick() {
        CommonSound.PlayButton();
        SceneManager.LoadScene("MainScene");
    }

    public void ButtonNextClick() {
        CommonSound.PlayButton();
        StartCoroutine(AnimtionSelect());
    }

    /// <summary>
    /// Timing: selectAnimation appears after 0.5 s, the loading screen after 1.3 s, and the scene
    /// load starts at 1.4 s.
    /// </summary>
    IEnumerator AnimtionSelect()
    {
        yield return new WaitForSeconds(0.5f);
        selectAnimation.SetActive(true);
        
        yield return new WaitForSeconds(0.8f);
        loadingAnimation.SetActive(true);
        // Run shows the runner that matches the sex picked on this screen.
        loadingAnimation.GetComponent<Loading>().Run();
        
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadSceneAsync("Level1");
    }
    
    public void ButtonMale()
    {
        CommonSound.PlayButton();
        Common.Sex = SEX.Male;
        UpdateSprite();
    
    }
    public void ButtonFemale()
    {
        CommonSound.PlayButton();
        Common.Sex = SEX.Female;
        UpdateSprite();

    }

    private void UpdateSprite()
    {
        print(Common.Sex);
        // spritePlayers needs at least four entries: the male choice uses 0 and 3, and the female
        // choice uses 1 and 2.
        if (Common.Sex == SEX.Male)
        {
            buttonMale.sprite = spritePlayers[0];
            buttonFemale.sprite = spritePlayers[3];
            
            // selectAnimation goes to the button not chosen, and tileSelect to the chosen one.
            selectAnimation.transform.position = buttonFemale.transform.position;
            tileSelect.transform.position = buttonMale.transform.position;
        }
        else
        {
            buttonMale.sprite = spritePlayers[1];
            buttonFemale.sprite = spritePlayers[2];
          
            selectAnimation.transform.position = buttonMale.transform.position;
            tileSelect.transform.position = buttonFemale.transform.position;
        }
    }
}
