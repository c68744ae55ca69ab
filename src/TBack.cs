/*
 * Back battle: sets mBattleType first, so base Init spawns LeftStand with BackStand.
 */
using UnityEngine;

public class TBack : ITBattle
{
    public TBack()
    {

    }

    protected override void Init()
    {
        mBattleType = BattleType.Back;
        base.Init();
    }

    public override void SpawnStand(HorType horType)
    {
        base.SpawnStand(horType);
    }
}
