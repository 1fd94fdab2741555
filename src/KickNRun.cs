using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Kills every live enemy in the level, then skates on once its clip has played through.
	/// </summary>
	public class KickNRun : SuperPowerAbs
	{
		public override void ShootSuperPower (Player_behaviour player)
		{
			player.Animator.Play ("superpower");
			ActionManager.Instance.SendAction (new ActionSpecial (Time.time));
			foreach (General_enemy_behaviour enemy in player.LevelManager.Enemies.ToArray ()) {
				if (enemy && !enemy.Dead) {
					enemy.SetState (Player_behaviour.DIE);
					ActionManager.Instance.SendAction (new ActionSpecialKill (Time.time));
				}
			}
		}

		public override void UpdatePower (Player_behaviour player)
		{
			AnimatorStateInfo info = player.Animator.GetCurrentAnimatorStateInfo (0);
			if (info.IsName ("superpower") && info.normalizedTime >= 1.0f) {
				player.SetState (Player_behaviour.SKATE);
			}
		}
	}
}
