/// <summary>
/// Constant identifiers for game service achievements and leaderboards, kept in one static class so
/// callers reference a field instead of repeating a literal. Each field name is the text after the
/// value's ACHIEVEMENT_ID_ or LEADERBOARD_ID_ prefix, lowercased and prefixed with achievement_ or
/// leaderboard_; new entries should follow that pattern. Because these are const, the compiler
/// copies each value into every place that uses it, so separately built code must be rebuilt when a
/// value changes. The class holds no state and has no methods.
/// </summary>
public static class GPGSIds {
	/// <summary>
	/// The entries follow no alphabetical or numeric order, so look a field up by its name, not by
	/// its position.
	/// </summary>
	public const string achievement_slitherin = "ACHIEVEMENT_ID_SLITHERIN";
	public const string achievement_yurei_victor = "ACHIEVEMENT_ID_YUREI_VICTOR";
	public const string achievement_a_slid_out_of_the_shadows = "ACHIEVEMENT_ID_A_SLID_OUT_OF_THE_SHADOWS";
	public const string achievement_bluff = "ACHIEVEMENT_ID_BLUFF";
	public const string achievement_berserker = "ACHIEVEMENT_ID_BERSERKER";
	public const string achievement_almost_a_millionaire = "ACHIEVEMENT_ID_ALMOST_A_MILLIONAIRE";
	public const string achievement_millionaire_ninja = "ACHIEVEMENT_ID_MILLIONAIRE_NINJA";
	public const string achievement_genjutsu = "ACHIEVEMENT_ID_GENJUTSU";
	public const string achievement_exacted_revenge = "ACHIEVEMENT_ID_EXACTED_REVENGE";
	public const string achievement_first_thousand = "ACHIEVEMENT_ID_FIRST_THOUSAND";
	public const string achievement_combonujutsu = "ACHIEVEMENT_ID_COMBONUJUTSU";
	public const string achievement_pouch_of_sakura = "ACHIEVEMENT_ID_POUCH_OF_SAKURA";
	public const string achievement_evidence_of_hell = "ACHIEVEMENT_ID_EVIDENCE_OF_HELL";
	public const string achievement_bunny_hops = "ACHIEVEMENT_ID_BUNNY_HOPS";
	public const string achievement_cccombo_breaker = "ACHIEVEMENT_ID_CCCOMBO_BREAKER";
	public const string achievement_first_few_blood = "ACHIEVEMENT_ID_FIRST_FEW_BLOOD";
	public const string achievement_sakura_collector = "ACHIEVEMENT_ID_SAKURA_COLLECTOR";
	public const string achievement_in_a_rush = "ACHIEVEMENT_ID_IN_A_RUSH";
	public const string achievement_death_of_an_arachnid = "ACHIEVEMENT_ID_DEATH_OF_AN_ARACHNID";
	public const string achievement_fully_equipped = "ACHIEVEMENT_ID_FULLY_EQUIPPED";
	public const string achievement_ninjutsu = "ACHIEVEMENT_ID_NINJUTSU";
	public const string achievement_halfway_millionaire = "ACHIEVEMENT_ID_HALFWAY_MILLIONAIRE";
	public const string achievement_high_hand = "ACHIEVEMENT_ID_HIGH_HAND";
	public const string achievement_misery_loves_company = "ACHIEVEMENT_ID_MISERY_LOVES_COMPANY";
	public const string achievement_ninja_glidding = "ACHIEVEMENT_ID_NINJA_GLIDDING";
	public const string achievement_barely_a_millionaire = "ACHIEVEMENT_ID_BARELY_A_MILLIONAIRE";
	public const string achievement_rampager = "ACHIEVEMENT_ID_RAMPAGER";
	public const string achievement_handful_of_sakura = "ACHIEVEMENT_ID_HANDFUL_OF_SAKURA";
	public const string achievement_mantra_master = "ACHIEVEMENT_ID_MANTRA_MASTER";
	public const string achievement_scurrying = "ACHIEVEMENT_ID_SCURRYING";
	public const string achievement_kill_hungry = "ACHIEVEMENT_ID_KILL_HUNGRY";
	public const string achievement_prevenge = "ACHIEVEMENT_ID_PREVENGE";
	public const string achievement_yurei_true_ninja = "ACHIEVEMENT_ID_YUREI_TRUE_NINJA";
	public const string achievement_sprint = "ACHIEVEMENT_ID_SPRINT";
	public const string achievement_infinite_kill = "ACHIEVEMENT_ID_INFINITE_KILL";
	public const string achievement_taijutsu = "ACHIEVEMENT_ID_TAIJUTSU";
	public const string achievement_rumeneration = "ACHIEVEMENT_ID_RUMENERATION";
	public const string achievement_sakura_captor_yurei = "ACHIEVEMENT_ID_SAKURA_CAPTOR_YUREI";
	public const string achievement_a_race = "ACHIEVEMENT_ID_A_RACE";
	public const string achievement_run_like_lightning = "ACHIEVEMENT_ID_RUN_LIKE_LIGHTNING";
	public const string achievement_running_amok = "ACHIEVEMENT_ID_RUNNING_AMOK";
	public const string achievement_fastpace_walk = "ACHIEVEMENT_ID_FASTPACE_WALK";
	public const string achievement_a_tad_bit_wealthy = "ACHIEVEMENT_ID_A_TAD_BIT_WEALTHY";
	/// <summary>
	/// One of only two leaderboard identifiers, placed among the achievement entries; the other is
	/// leaderboard_farthest_distance.
	/// </summary>
	public const string leaderboard_highest_score = "LEADERBOARD_ID_HIGHEST_SCORE";
	public const string achievement_dead_mans_score = "ACHIEVEMENT_ID_DEAD_MANS_SCORE";
	public const string achievement_just_passing_through = "ACHIEVEMENT_ID_JUST_PASSING_THROUGH";
	/// <summary>
	/// The second leaderboard identifier. Together with leaderboard_highest_score, these are the
	/// only values here without the ACHIEVEMENT_ID_ prefix.
	/// </summary>
	public const string leaderboard_farthest_distance = "LEADERBOARD_ID_FARTHEST_DISTANCE";
	public const string achievement_sakura_blossoms = "ACHIEVEMENT_ID_SAKURA_BLOSSOMS";
	public const string achievement_slinking_through = "ACHIEVEMENT_ID_SLINKING_THROUGH";
	public const string achievement_unstoppable = "ACHIEVEMENT_ID_UNSTOPPABLE";
	public const string achievement_horsing_around = "ACHIEVEMENT_ID_HORSING_AROUND";
	public const string achievement_leaps_of_faith = "ACHIEVEMENT_ID_LEAPS_OF_FAITH";
	public const string achievement_basket_of_sakura = "ACHIEVEMENT_ID_BASKET_OF_SAKURA";
	public const string achievement_skyrocketting = "ACHIEVEMENT_ID_SKYROCKETTING";
	public const string achievement_warm_up = "ACHIEVEMENT_ID_WARM_UP";
}
