/*
 * Popup that announces an unlocked skin. On creation it plays the buy sound and moves under the
 * scene's Canvas; on Start it shows the skin icon, rises from a random height and destroys itself
 * one second after the rise ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UnlockItem : MonoBehaviour
{
    public SkinModel skinModel;
    Transform canvas;

    AudioManager audioMng
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.audioMng;
        }
    }

    void Awake()
    {
        audioMng.PlayEffect(MusicType.buy);
        canvas = GameObject.Find("Canvas").transform;
        transform.SetParent(canvas);
    }

    // Use this for initialization
    void Start()
    {
        // Runs in Start rather than Awake because the creator assigns skinModel only after
        // AddComponent returns.
        ShowUnlockItem();
    }
    void ShowUnlockItem()
    {
        transform.Find("Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/SkinIcon/" + skinModel.ID);
        transform.localPosition = new Vector3(0, UnityEngine.Random.Range(-200f, 0f), 0);
        // Rises from between y -200 and 0 to between 700 and 950 over 0.6 seconds.
        transform.DOLocalMoveY(UnityEngine.Random.Range(700f, 950f), 0.6f).OnComplete(() =>
        {
            UnityInstanceBase<TimerTool>.Instance.Invoke(1, () => { Destroy(this.gameObject); });
        });
    }
}
