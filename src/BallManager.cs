/*
 * Holds the single ball in play. ClearBall tears it down by removing its Ball script, returning
 * the object to the shared pool and then destroying it.
 */
using UnityEngine;

public class BallManager : IManager
{
    private Ball Ball;

    public override void OnInit()
    {

    }

    public override void OnUpdate()
    {

    }

    public override void OnRelease()
    {

    }

    public void SetBall(Ball ball)
    {
        Ball = ball;
    }

    public Ball GetBall()
    {
        return Ball;
    }

    public void ClearBall()
    {
        // Assumes SetBall was called first; a null Ball throws here.
        RemoveComponent<Ball>(Ball.gameObject);
        PoolTool.Instance.UnSpawn(Ball.gameObject);
        GameObject.Destroy(Ball.gameObject);
        Ball = null;
    }

    private void RemoveComponent<T>(GameObject go) where T : Object
    {
        T _script = go.GetComponent<T>();
        if (_script != null)
        {
            GameObject.Destroy(_script);
        }
    }
}
