/*
 * TowersKeeper variant whose UpdateTowers override, like the base one, does nothing.
 */
using UnityEngine;

public class TowersKeeperAutoUpgradeTowersAfterBuild : TowersKeeper
{
	protected override void UpdateTowers()
	{
	}
}
