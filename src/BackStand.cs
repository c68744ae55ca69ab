/*
 * Stand whose horizontal direction is flipped right after base setup.
 */
using DebugTool;
using DG.Tweening;
using UnityEngine;

public class BackStand : IStand
{
    protected override void Start()
    {
        base.Start();
        curHorDir *= -1;
        
    }
}
