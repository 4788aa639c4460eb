using UnityEngine;

/// <summary>
/// The knife's animator controller, as the animation asset would run it in Unity: the states that
/// Cut asks about, and the animation events it expects, sent to the knife by name.
/// </summary>
public class KnifeAnimator : RuntimeAnimatorController
{
    const float ChopTime = 0.25f, ShakeTime = 0.5f;
    string state = "Knife_idle";
    float stateTime, chopClock;

    public override void Tick(Animator animator, float deltaTime)
    {
        float before = stateTime;
        stateTime += deltaTime;
        if (animator.GetBool("win")) { animator.ResetTrigger("win"); Enter(animator, "Knife_win"); return; }
        if (animator.GetBool("fail")) { animator.ResetTrigger("fail"); Enter(animator, "Knife_fail"); return; }
        switch (state)
        {
            case "Knife_win":
                if (Passed(before, 0.5f)) animator.SendMessage("WinParticleFunc");
                if (Passed(before, 1.0f)) animator.SendMessage("WinGoToBoilerRoom");
                return;
            case "Knife_fail":
                if (Passed(before, 0.3f)) animator.SendMessage("PlayDeathSound");
                return;
            case "Knife_shake":
                if (stateTime >= ShakeTime) { animator.SendMessage("ShakeOver"); Enter(animator, "Knife_idle"); }
                return;
        }
        if (animator.GetBool("isCutNormalBoard")) { Enter(animator, "Knife_shake"); return; }
        if (!animator.GetBool("isPress")) { Enter(animator, "Knife_idle"); return; }
        bool grater = animator.GetInteger("knifeType") == 1;
        string cutting = grater ? "Knife_grating" : "Knife_cutting";
        if (state != cutting) { Enter(animator, cutting); chopClock = ChopTime; }
        // One chop a cycle; the cycle runs faster with the animator's speed (the combo level).
        chopClock += deltaTime * animator.speed;
        if (chopClock >= ChopTime)
        {
            chopClock -= ChopTime;
            animator.SendMessage(grater ? "PlayDiBanSound_Grate" : "PlayDiBanSound");
            animator.SendMessage("Vibrate");
        }
    }

    bool Passed(float before, float at) => before < at && stateTime >= at;

    void Enter(Animator animator, string next)
    {
        if (state == next) return;
        state = next;
        stateTime = 0;
        animator.Play(next);
    }
}
