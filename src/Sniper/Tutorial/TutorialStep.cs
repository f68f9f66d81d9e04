/*
 * TutorialStep picks a tutorial, and each other enum lists the ordered steps of one flow,
 * including the loading sequence. Step values start at 1, and every step enum ends with a none
 * member one past its last real step.
 */
namespace Sniper.Tutorial
{
	/// <summary>
	/// 教程类型
	/// </summary>
	public enum TutorialStep
	{
		tutorial_none = 0,
		tutorial_shoot = 1,
		tutorial_match = 2,
		tutorial_open_box = 3,
		tutorial_buy_specialoffer = 4,
		tutorial_equip_upgrade = 5,
		tutorial_alter_name = 6,
		/// <summary>
		/// tutorial_category and off are aliases of tutorial_none, so all three equal 0 and compare
		/// equal; converting 0 to a string may give any of the three names.
		/// </summary>
		tutorial_category = tutorial_none, off = tutorial_none,	// 其他版本的叫法: 没有进行中的教程
	}

	public enum TutorialShootStep
	{
		welcome = 1,
		shoot = 2,
		wind = 3,
		complete = 4,
		none = 5,
	}

	public enum TutorialMatchStep
	{
		rule_Intr = 1,
		go_match = 2,
		back_mainMenu = 3,
		none = 4,
	}

	public enum TutorialMatchShootStep
	{
		match_suceess = 1,
		enter_scene = 2,
		round_shoot_1 = 3,
		round_shoot_2 = 4,
		round_shoot_3 = 5,
		round_shoot_4 = 6,
		round_shoot_5 = 7,
		open_game_result = 8,
		none = 9,
	}

	public enum TutorialCrateStep
	{
		crateVs = 1,
		unlock = 2,
		immOpen = 3,
		open = 4,
		none = 5,
	}

	public enum TutorialSpecialOfferStep
	{
		go_store = 1,
		go_specialOffer = 2,
		purchase = 3,
		confirm = 4,
		none = 5,
	}

	public enum TutorialEquipUpgradeStep
	{
		go_arsenal = 1,
		go_equippedTab = 2,
		go_selected_card = 3,
		go_weapon_window = 4,
		equip = 5,
		upgrade = 6,
		none = 7,
	}

	public enum TutorialAlterNameStep
	{
		show_popover = 1,
		confirm_alter = 2,
		none = 3,
	}

	public enum TutorialLoadingStep
	{
		copy_rs = 1,
		connect = 2,
		check_rs = 3,
		download_rs = 4,
		load_rs = 5,
		create_account = 6,
		login = 7,
		check_require = 8,
		none = 9,
	}
}
