/*
 * Holds string constants and enums shared across the game. These include PlayerPrefs keys for
 * saved progress, settings and purchases, in-app purchase product identifiers, button tags that
 * handlers compare against a Button's tag, and weapon storage keys. Two static lookups turn an
 * achievement enum into its achievement ID string and a level-fail reason into the hint text shown
 * to the player. Both return an empty string for any value outside the listed cases.
 */
using UnityEngine;

namespace SingleSceneTemplate
{
    public class Constants
    {
        /// <summary>
        /// These strings are PlayerPrefs keys; changing one means values saved under the old key
        /// are no longer read back.
        /// </summary>
        public static string isFirstTime = "isFirstTime";
        public static string coins = "Coins";
        public static string xp = "XP";
        public static string kills = "Kills";

        public static string quality = "Quality";
        public static string sound = "Sound";
        public static string music = "Music";

        /// <summary>
        /// RateUs is set to 1 when the player either rates the game or declines for good in the
        /// rating prompt.
        /// </summary>
        public static string rateUs = "RateUs";
        public static string rateCount = "RateCount";

        public static string gun = "Gun";

        public static string levelsUnlocked = "LevelsUnlocked";
        public static string chapterUnlocked = "ChapterUnlocked";

        public static string firstKill = "FirstKill";
        public static string firstHeadshot = "FirstHeadshot";

        public static string removeAds = "RemoveAds";

        public static string showAdLevelFailComplete = "ShowAdLevelFailComplete";
        public static string showAdLevelPause = "ShowAdLevelPause";

        /// <summary>
        /// Store product identifiers for in-app purchases; each must exactly match the identifier
        /// registered for that product with the store.
        /// </summary>
        public static string removeAdsInApp = "com.pelderix.shooter.city.police.sniper.remove_ads";
        public static string unlockAllLevelsInApp = "com.pelderix.shooter.city.police.sniper.unlock_all_levels";
        public static string unlockAllGunsInApp = "com.pelderix.shooter.city.police.sniper.unlock_all_guns";
        public static string coinPack1InApp = "com.pelderix.shooter.city.police.sniper.coin_pack1";
        public static string coinPack2InApp = "com.pelderix.shooter.city.police.sniper.coin_pack2";
        public static string coinPack3InApp = "com.pelderix.shooter.city.police.sniper.coin_pack3";
        public static string unlockEverything = "com.pelderix.shooter.city.police.sniper.unlockeverything";

        /// <summary>
        /// Reasons a level can fail; LevelFailHintTexts maps each one to the message shown to the
        /// player.
        /// </summary>
        public enum LevelFailHintEnum
        {
            PLAYER_DEATH, HEADSHOT, INNOCENTKILL, WRONG_GUY, CRIMINAL_ESCAPED, CRIMINAL_CAR_ESCAPED, POLICE_KILL, WASTED_BULLET, SNIPER_DEATH
        }

        public enum SceneNameEnum
        {
            LoadingScene, GameScene, GamePlayScene, SplashScene
        }

        /// <summary>
        /// Button tags: Store compares a clicked button's tag with TAG_BTN_STORE_PREV_WEPN to
        /// choose between stepping back and forward, so a value here must equal the tag set on the
        /// button object.
        /// </summary>
        public static string TAG_BTN_MMPLAY = "TAG_BTN_MMPLAY";
        public static string TAG_BTN_MMSTORE = "TAG_BTN_MMSTORE";
        public static string TAG_BTN_MMABOUTUS = "TAG_BTN_MMABOUTUS";
        public static string TAG_BTN_ABOUTUS_BACK = "TAG_BTN_ABOUTUS_BACK";
        public static string TAG_BTN_LSBACK = "TAG_BTN_LSBACK";
        public static string TAG_BTN_LSPlAY = "TAG_BTN_LSPlAY";
        public static string TAG_BTN_STBACK = "TAG_BTN_STBACK";
        public static string TAG_BTN_STORE_PREV_WEPN = "TAG_BTN_STORE_PREV_WEPN";
        public static string TAG_BTN_STORE_NEXT_WEPN = "TAG_BTN_STORE_NEXT_WEPN";

        /// <summary>
        /// Holds the zero-based index of the equipped weapon, as saved by Store.
        /// </summary>
        public static string KEY_EQUIPED_WEAPON = "equiepdWeapon";
        /// <summary>
        /// Used as a prefix with the weapon index appended, e.g. weapon 2 is stored under
        /// KEY_WEAPON_PURCHASED2, with 1 meaning owned.
        /// </summary>
        public static string KEY_WEAPON_PURCHASED = "KEY_WEAPON_PURCHASED";
        public static string KEY_UPGRADE_INDEX_WEAPON = "KEY_UPGRADE_INDEX_WEAPON";

        public static string TAG_BTN_LVLEND_NEXT = "TAG_BTN_LVLEND_NEXT";
        public static string TAG_BTN_LVLEND_HOME = "TAG_BTN_LVLEND_HOME";
        public static string TAG_BTN_LVLEND_RETRY = "TAG_BTN_LVLEND_RETRY";

        public static string TAG_BTN_OBJECTIVE_START = "TAG_BTN_OBJECTIVE_START";

        public static string TAG_BTN_PAUSE_RESUME = "TAG_BTN_PAUSE_RESUME";
        public static string TAG_BTN_PAUSE_RESTART = "TAG_BTN_PAUSE_RESTART";
        public static string TAG_BTN_PAUSE_HOME = "TAG_BTN_PAUSE_HOME";

        public enum AchievementID
        {
            FirstKill, FirstHeadShot, ClearChapter1, ClearChapter2, ClearChapter3, ClearChapter4, ClearChapter5, ClearChapter6
        }

        /// <summary>
        /// Every declared AchievementID has a case, so the empty-string default is reached only by
        /// an integer cast to the enum that matches no member.
        /// </summary>
        public static string GetAchievementID(AchievementID achievement)
        {
            switch (achievement)
            {
                case AchievementID.FirstKill:
                    return "YOUR_ACHIEVEMENT_ID_FIRST_KILL";

                case AchievementID.FirstHeadShot:
                    return "YOUR_ACHIEVEMENT_ID_FIRST_HEADSHOT";

                case AchievementID.ClearChapter1:
                    return "YOUR_ACHIEVEMENT_ID_CLEAR_CHAPTER_1";

                case AchievementID.ClearChapter2:
                    return "YOUR_ACHIEVEMENT_ID_CLEAR_CHAPTER_2";

                case AchievementID.ClearChapter3:
                    return "YOUR_ACHIEVEMENT_ID_CLEAR_CHAPTER_3";

                case AchievementID.ClearChapter4:
                    return "YOUR_ACHIEVEMENT_ID_CLEAR_CHAPTER_4";

                case AchievementID.ClearChapter5:
                    return "YOUR_ACHIEVEMENT_ID_CLEAR_CHAPTER_5";

                case AchievementID.ClearChapter6:
                    return "YOUR_ACHIEVEMENT_ID_CLEAR_CHAPTER_6";

                default:
                    return string.Empty;
            }
        }

        public static string GetLeaderBoardID()
        {
            return "YOUR_LEADERBOARD_ID";
        }

        /// <summary>
        /// Both escape reasons share one message. Every member has a case, so the empty default
        /// covers only out-of-range casts.
        /// </summary>
        public static string LevelFailHintTexts(LevelFailHintEnum failHint)
        {
            switch (failHint)
            {
                case LevelFailHintEnum.PLAYER_DEATH:
                    return "You ran out of Health, shoot fast!";

                case LevelFailHintEnum.SNIPER_DEATH:
                    return "Watch out of Sniper!";

                case LevelFailHintEnum.HEADSHOT:
                    return "You need to take headshot for instant kill.";

                case LevelFailHintEnum.INNOCENTKILL:
                    return "Dont kill innocent people.";

                case LevelFailHintEnum.WRONG_GUY:
                    return "You have killed wrong guy.";

                case LevelFailHintEnum.CRIMINAL_ESCAPED:
                    return "Criminal has escaped, you need to shoot fast.";

                case LevelFailHintEnum.CRIMINAL_CAR_ESCAPED:
                    return "Criminal has escaped, you need to shoot fast.";

                case LevelFailHintEnum.POLICE_KILL:
                    return "You cannot kill Police Officers!";

                case LevelFailHintEnum.WASTED_BULLET:
                    return "You wasted the Bullet!";

                default:
                    return string.Empty;
            }
        }
    }
}
