/*
 * A boss variant of NonPlayerMonster that keeps base Start but overrides Update with an empty
 * body, so the base per-frame logic does not run.
 */
using UnityEngine;

public class BossMonster : NonPlayerMonster
{
    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
    }
}
