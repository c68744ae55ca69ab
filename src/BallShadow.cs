/*
 * Keeps a shadow object fixed at local y -4 while following the current ball's world x each frame,
 * and does nothing while no ball is set.
 */
using UnityEngine;

public class BallShadow : UnityInstanceBase<BallShadow>
{
    private float mVecY = -4;

    private Ball ball{ get { return GameFacade.Instance.ballMng.GetBall(); } }

    protected override void Awake()
    {
        base.Awake();
    }

    public void SetScale(float scale)
    {
        transform.localScale = Vector3.one * scale;
    }

    // Update is called once per frame
    void Update()
    {
        if(ball == null)
        {
            return;
        }

        transform.localPosition = new Vector3(ball.transform.position.x, mVecY, 0);
    }
}
