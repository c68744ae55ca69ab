/*
 * Normal battle: sets mBattleType first, so base Init attaches NormalStand.
 */
using UnityEngine;

public class TNormal : ITBattle
{
    public TNormal()
    {

    }

    protected override void Init()
    {
        mBattleType = BattleType.Normal;
        base.Init();
    }
}
