/*
 * Keeps the string identifiers of achievements and one leaderboard as named constants, grouped by
 * smash counts, barrier smashes and ambulance smashes.
 */
using UnityEngine;

namespace smash
{
/// <summary>
/// Being static with only const members, it is never instantiated; each value is inlined into
/// calling code at compile time, so changing one requires rebuilding its users.
/// </summary>
public static class GPGSids
{

	/// <summary>
	/// Members are not sorted by count; barrier entries appear as 1, 25, 10, 5.
	/// </summary>
	public const string achievement_barrier_smash_1 = "ACHIEVEMENT_BARRIER_SMASH_1_ID";

	public const string achievement_barrier_smash_25 = "ACHIEVEMENT_BARRIER_SMASH_25_ID";

	public const string achievement_barrier_smash_10 = "ACHIEVEMENT_BARRIER_SMASH_10_ID";

	public const string achievement_barrier_smash_5 = "ACHIEVEMENT_BARRIER_SMASH_5_ID";

	/// <summary>
	/// The only leaderboard identifier here; every other constant is an achievement.
	/// </summary>
	public const string leaderboard_best_distances = "LEADERBOARD_BEST_DISTANCES_ID";

	public const string achievement_smash_50 = "ACHIEVEMENT_SMASH_50_ID";

	public const string achievement_ambulance_smash = "ACHIEVEMENT_AMBULANCE_SMASH_ID";

	public const string achievement_smash_10_ambulances = "ACHIEVEMENT_SMASH_10_AMBULANCES_ID";

	public const string achievement_smash_10 = "ACHIEVEMENT_SMASH_10_ID";

	public const string achievement_smash_5_ambulances = "ACHIEVEMENT_SMASH_5_AMBULANCES_ID";

	public const string achievement_smash_100 = "ACHIEVEMENT_SMASH_100_ID";

	public const string achievement_smash_25 = "ACHIEVEMENT_SMASH_25_ID";

	public const string achievement_smash_150 = "ACHIEVEMENT_SMASH_150_ID";

}


}
