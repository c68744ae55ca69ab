/*
 * Boot screen: on Start it reports loading finished to the SDK and, after a 0.5 s coroutine wait,
 * loads the Main scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LoadingPanel : MonoBehaviour
{

    void Start()
    {
        StartCoroutine(Loading());
        SDKTool.Instance.SDKAction(SDKType.LoadingOver, PanelType.MainPanel, true);
    }

    IEnumerator Loading()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("Main");
    }



    void Update()
    {

    }
}
