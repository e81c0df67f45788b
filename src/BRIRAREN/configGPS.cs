/*
 * Holds fifty-six compile-time string constants, four named as leaderboards and fifty-two as
 * achievements, which other code reads by name. Nothing here runs, allocates or keeps state, and
 * declaration order carries no meaning, so members can be added or reordered freely. Because C#
 * copies const values into every assembly that reads them, a changed value reaches those
 * assemblies only after they are recompiled.
 */
namespace BRIRAREN
{
	/// <summary>
	/// Static and made only of const members, so it cannot be instantiated and has no
	/// initialisation order to respect.
	/// </summary>
	public static class configGPS{
		/// <summary>
		/// Boss-mode names pair a boss level with a difficulty: levels 1, 2, 3, 5, 6, 9, 10, 11 and
		/// 13 appear, each with exactly one of easy, medium or hard.
		/// </summary>
		public const string achievement_defeat_boss_level_2_medium_in_boss__mode = "<achievement_defeat_boss_level_2_medium_in_boss__mode_id>";
		/// <summary>
		/// One of four leaderboard constants, alongside fight bosses, endless and pvp; every other
		/// member is named as an achievement.
		/// </summary>
		public const string leaderboard_campaign = "<leaderboard_campaign_id>";
		/// <summary>
		/// Campaign victory counts in the names form the ladder 3, 10, 30, 100, 500, scattered
		/// unsorted through the class.
		/// </summary>
		public const string achievement_get_victory_in_campaign_mode_3_times = "<achievement_get_victory_in_campaign_mode_3_times_id>";
		/// <summary>
		/// Campaign wave totals in the names climb 20, 100, 500, 3000, 20000; the other steps must
		/// be found by name because declaration order is unsorted.
		/// </summary>
		public const string achievement_pass_500_waves_in_campaign_mode = "<achievement_pass_500_waves_in_campaign_mode_id>";
		public const string achievement_defeat_boss_level_6_medium_in_boss__mode = "<achievement_defeat_boss_level_6_medium_in_boss__mode_id>";
		public const string achievement_defeat_boss_level_9_easy_in_boss__mode = "<achievement_defeat_boss_level_9_easy_in_boss__mode_id>";
		public const string achievement_defeat_boss_level_5_easy_in_boss__mode = "<achievement_defeat_boss_level_5_easy_in_boss__mode_id>";
		public const string achievement_defeat_boss_level_1_easy_in_boss__mode = "<achievement_defeat_boss_level_1_easy_in_boss__mode_id>";
		public const string achievement_pass_20000_waves_in_campaign_mode = "<achievement_pass_20000_waves_in_campaign_mode_id>";
		/// <summary>
		/// Endless play counts in the names run 3, 15, 75, 500, 3000.
		/// </summary>
		public const string achievement_play_endless_mode_3000_times = "<achievement_play_endless_mode_3000_times_id>";
		/// <summary>
		/// Best endless wave has only three steps, 20, 60 and 120, kept apart from the endless
		/// play-count ladder.
		/// </summary>
		public const string achievement_maximum_wave_passed_in_endless_mode_reach_20 = "<achievement_maximum_wave_passed_in_endless_mode_reach_20_id>";
		public const string achievement_get_victory_in_campaign_mode_10_times = "<achievement_get_victory_in_campaign_mode_10_times_id>";
		public const string achievement_maximum_wave_passed_in_endless_mode_reach_60 = "<achievement_maximum_wave_passed_in_endless_mode_reach_60_id>";
		/// <summary>
		/// Boss kill totals in the names run 10, 100, 1000, 10000, separate from the boss-mode kill
		/// ladder further down.
		/// </summary>
		public const string achievement_kill_10000_bosses = "<achievement_kill_10000_bosses_id>";
		/// <summary>
		/// Chicken kill names scale by tens from 100 to 1000000, five constants in all.
		/// </summary>
		public const string achievement_kill_1000_chickens = "<achievement_kill_1000_chickens_id>";
		public const string leaderboard_fight_bosses = "<leaderboard_fight_bosses_id>";
		public const string achievement_kill_1000_bosses = "<achievement_kill_1000_bosses_id>";
		/// <summary>
		/// Campaign level milestones in the names step by ten from 5 to 55, six constants.
		/// </summary>
		public const string achievement_pass_level_25_in_campaign_mode = "<achievement_pass_level_25_in_campaign_mode_id>";
		public const string achievement_defeat_boss_level_11_hard_in_boss__mode = "<achievement_defeat_boss_level_11_hard_in_boss__mode_id>";
		public const string achievement_pass_level_5_in_campaign_mode = "<achievement_pass_level_5_in_campaign_mode_id>";
		/// <summary>
		/// Pvp play counts in the names run 5, 30, 200, 1500, 10000.
		/// </summary>
		public const string achievement_play_pvp_mode_10000_times = "<achievement_play_pvp_mode_10000_times_id>";
		/// <summary>
		/// Boss-mode kill counts in the names run 2, 10, 50, 250, 1250, each five times the one
		/// before.
		/// </summary>
		public const string achievement_kill_bosses_in_boss_mode_1250_times = "<achievement_kill_bosses_in_boss_mode_1250_times_id>";
		public const string achievement_defeat_boss_level_10_medium_in_boss__mode = "<achievement_defeat_boss_level_10_medium_in_boss__mode_id>";
		public const string achievement_kill_10000_chickens = "<achievement_kill_10000_chickens_id>";
		public const string achievement_pass_level_45_in_campaign_mode = "<achievement_pass_level_45_in_campaign_mode_id>";
		public const string achievement_play_pvp_mode_200_times = "<achievement_play_pvp_mode_200_times_id>";
		public const string leaderboard_endless = "<leaderboard_endless_id>";
		public const string achievement_pass_100_waves_in_campaign_mode = "<achievement_pass_100_waves_in_campaign_mode_id>";
		public const string achievement_pass_3000_waves_in_campaign_mode = "<achievement_pass_3000_waves_in_campaign_mode_id>";
		public const string achievement_play_pvp_mode_5_times = "<achievement_play_pvp_mode_5_times_id>";
		public const string achievement_kill_10_bosses = "<achievement_kill_10_bosses_id>";
		public const string achievement_kill_100_bosses = "<achievement_kill_100_bosses_id>";
		public const string achievement_get_victory_in_campaign_mode_100_times = "<achievement_get_victory_in_campaign_mode_100_times_id>";
		public const string achievement_defeat_boss_level_3_hard_in_boss__mode = "<achievement_defeat_boss_level_3_hard_in_boss__mode_id>";
		public const string achievement_play_endless_mode_75_times = "<achievement_play_endless_mode_75_times_id>";
		public const string achievement_pass_level_15_in_campaign_mode = "<achievement_pass_level_15_in_campaign_mode_id>";
		public const string achievement_kill_bosses_in_boss_mode_10_times = "<achievement_kill_bosses_in_boss_mode_10_times_id>";
		public const string achievement_defeat_boss_level_13_easy_in_boss__mode = "<achievement_defeat_boss_level_13_easy_in_boss__mode_id>";
		public const string achievement_play_endless_mode_500_times = "<achievement_play_endless_mode_500_times_id>";
		public const string leaderboard_pvp = "<leaderboard_pvp_id>";
		public const string achievement_pass_20_waves_in_campaign_mode = "<achievement_pass_20_waves_in_campaign_mode_id>";
		public const string achievement_kill_1000000_chickens = "<achievement_kill_1000000_chickens_id>";
		public const string achievement_get_victory_in_campaign_mode_30_times = "<achievement_get_victory_in_campaign_mode_30_times_id>";
		public const string achievement_pass_level_35_in_campaign_mode = "<achievement_pass_level_35_in_campaign_mode_id>";
		public const string achievement_play_pvp_mode_30_times = "<achievement_play_pvp_mode_30_times_id>";
		public const string achievement_get_victory_in_campaign_mode_500_times = "<achievement_get_victory_in_campaign_mode_500_times_id>";
		public const string achievement_play_endless_mode_3_times = "<achievement_play_endless_mode_3_times_id>";
		public const string achievement_kill_bosses_in_boss_mode_250_times = "<achievement_kill_bosses_in_boss_mode_250_times_id>";
		public const string achievement_kill_bosses_in_boss_mode_50_times = "<achievement_kill_bosses_in_boss_mode_50_times_id>";
		public const string achievement_pass_level_55_in_campaign_mode = "<achievement_pass_level_55_in_campaign_mode_id>";
		public const string achievement_maximum_wave_passed_in_endless_mode_reach_120 = "<achievement_maximum_wave_passed_in_endless_mode_reach_120_id>";
		public const string achievement_play_pvp_mode_1500_times = "<achievement_play_pvp_mode_1500_times_id>";
		public const string achievement_kill_100_chickens = "<achievement_kill_100_chickens_id>";
		public const string achievement_kill_bosses_in_boss_mode_2_times = "<achievement_kill_bosses_in_boss_mode_2_times_id>";
		public const string achievement_kill_100000_chickens = "<achievement_kill_100000_chickens_id>";
		/// <summary>
		/// Adding another step needs only one more const here; no list or count elsewhere in this
		/// class has to change.
		/// </summary>
		public const string achievement_play_endless_mode_15_times = "<achievement_play_endless_mode_15_times_id>";
	}
}
