/*
 * Shake battle: sets mBattleType first, so base Init attaches ShakeStand.
 */
using UnityEngine;

public class TShake : ITBattle
{
    public TShake()
    {

    }

    protected override void Init()
    {
        mBattleType = BattleType.Shake;
        base.Init();
    }
}
