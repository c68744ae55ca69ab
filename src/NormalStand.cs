/*
 * Stand with only the base behaviour; it adds nothing to IStand.
 */
using DG.Tweening;
using UnityEngine;

public class NormalStand : IStand
{
}
