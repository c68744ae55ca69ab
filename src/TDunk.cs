/*
 * Battle mode that keeps base setup, with mBattleType at its default value.
 */
using UnityEngine;

public class TDunk : ITBattle
{
    public TDunk()
    {

    }
}
