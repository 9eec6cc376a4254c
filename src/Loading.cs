/*
 * Shows the running animation that matches Common.Sex: the male runner for Male, the female runner
 * for Female, and neither for any other value.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{

    [SerializeField]
    private GameObject heroRun;
    [SerializeField]
    private GameObject  girlRun;

    public void Run() {
        heroRun.SetActive(Common.Sex == SEX.Male);
        girlRun.SetActive(Common.Sex == SEX.Female);
        
    }
}
