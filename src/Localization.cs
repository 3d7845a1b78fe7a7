using System;
using UnityEngine;


/// <summary>
/// Every accessor in this class is static, so callers never need a component instance. Each plain
/// accessor builds a four-entry array in a fixed order: English, Korean, Japanese, Chinese. It then
/// indexes it with Version.LANGUAGE_ID. A new string needs one entry in each of the four slots, in
/// that order, or a later entry lands under the wrong language. Any LANGUAGE_ID outside 0 to 3
/// throws IndexOutOfRangeException from these accessors. The GetMsg_ builders behave differently
/// and return an empty string.
/// </summary>
public class Localization : MonoBehaviour
{
    /// <summary>
    /// 로딩 중 입니다...
    /// </summary>
    public static string MSG_LOADING()
    {
        // The array is allocated again on every call, so calling this in a per-frame loop creates
        // garbage each time.
        string[] ms = { "Loading...", "로딩 중 입니다...", "ローディング中・・・", "載入中" };
        return ms[Version.LANGUAGE_ID];
    }

    public static string MSG_NOT_VALID_NAME()
    {
        string[] ms = { "Not valid Name", "유효하지 않은 이름입니다", "正しくない文字です。", "名字格式不正確" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 루비가 부족합니다.(5개 필요)
    /// </summary>
    public static string MSG301()
    {
        string[] ms = { "Not enough Ruby(Need 5 Ruby)", "루비가 부족합니다.(5개 필요)", "ルビが足りません。", "紅寶石不足" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 골드가 부족합니다.
    /// </summary>
    public static string MSG302()
    {
        string[] ms = { "Not enough Gold", "골드가 부족합니다.", "ゴールドが足りません。", "黃金不足" };
        return ms[Version.LANGUAGE_ID];
    }

    #region ============ ERROR ============

    /// <summary>
    /// 정보 저장에 실패했습니다.
    /// </summary>
    public static string ERR300()
    {
         string[] ms = { "Faied to save Info...", "정보 저장에 실패했습니다.", "セーブ失敗", "儲存失敗" };
        return ms[Version.LANGUAGE_ID];
    }

    #endregion

    #region ==================STAGE================

    /// <summary>
    /// 로딩중...
    /// </summary>
    public static string MSG900()
    {
        string[] ms = { "Loading ...", "로딩중...", "ローディング中･･･", "載入中" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 스테이지를 선택하세요..
    /// </summary>
    public static string MSG901()
    {
        string[] ms = { "Select Stage..", "스테이지를 선택하세요..", "ダンジョンを選んでください。", "選擇關卡" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 스테이지 정보 불러오기 실패
    /// </summary>
    public static string MSG_STAGEINFO_LOAD_ERR()
    {
        string[] ms = { "Stage TransactionID Error..", "스테이지 정보 불러오기 실패", "ダンジョン読込失敗", "關卡資料載入失敗" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 분
    /// </summary>
    public static string WRD_MIN()
    {
        // Three entries end with a space so a following number stays apart from the unit. The
        // Chinese entry has no trailing space, so its text runs straight into whatever comes next.
        string[] ms = { "Min ", "분 ", "分 ", "分" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 초
    /// </summary>
    public static string WRD_SEC()
    {
        // There is no trailing space here, unlike WRD_MIN, so any text appended after the seconds
        // unit joins it directly.
        string[] ms = { "Sec", "초", "秒", "秒" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// AP가 부족합니다.
    /// </summary>
    public static string MSG_NOT_ENOUGH_AP()
    {
        // The Chinese slot holds the English text, so Chinese players see English here.
        string[] ms = { "Not enough AP", "AP가 부족합니다.", "APが足りません。", "Not enough AP" };
        return ms[Version.LANGUAGE_ID];
    }

    #endregion

    #region ================【description】================

    /// <summary>
    /// The level is spliced in as given, with no check or formatting. English and the Chinese slot
    /// put it after "above Lv", while Korean and Japanese put it first. For example, "10" gives
    /// "above Lv10" or "10레벨이상". Any LANGUAGE_ID other than 0 to 3 falls through every branch and
    /// returns string.Empty, not an exception.
    /// </summary>
    public static string GetMsg_StageLimit(string level_limit)
    {
        // Returned unchanged when no branch matches, so an unknown language gives an empty label
        // rather than an exception.
        string result = string.Empty;

        if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH)
        {
            result = "above Lv" + level_limit;
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.KOREA)
        {
            result = level_limit + "레벨이상";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
        {
            result = level_limit + "Lv.以上";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.HK)
        {
            // Slot 3 reuses the English wording rather than a Chinese one.
            result = "above Lv" + level_limit;
        }
        return result;
    }


    #endregion

    #region ==================RESULT================
    /// <summary>
    /// 랭크
    /// </summary>
    public static string WRD_RANK()
    {
        string[] ms = { "Rank", "랭크", "ランキング", "排名" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 골드
    /// </summary>
    public static string WRD_GOLD()
    {
        string[] ms = { "Gold", "골드", "ゴールド", "黃金" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 경험치
    /// </summary>
    public static string WRD_EXP()
    {
        string[] ms = { "Exp", "경험치", "経験値", "經驗值" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 보상 아이템을 획득하지 못했습니다.
    /// </summary>
    public static string MSG_NO_REWARD()
    {
        string[] ms = { "You have no reward item...", "보상 아이템을 획득하지 못했습니다.", "報酬がありません。", "沒有獎賞" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 정보를 저장 중입니다...
    /// </summary>
    public static string MSG_SAVE_RESULT()
    {
        string[] ms = { "Save Gold, EXP Info...", "정보를 저장 중입니다...", "経験値とゴールド情報をセーブします。", "儲存黃金、經驗值資訊" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 저장완료. 메인화면으로 이동합니다.
    /// </summary>
    public static string MSG_SAVE_RESULT_SUCCESS()
    {
        string[] ms = { "Save result info successful", "저장완료. 메인화면으로 이동합니다.", "セーブ完了。メイン画面に移動します。", "已儲存資訊, 回到主頁" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 정보 저장 실패.
    /// </summary>
    public static string MSG_SAVE_RESULT_FAILED()
    {
        string[] ms = { "Save result info error", "정보 저장 실패.", "セーブ失敗", "儲存資訊失敗" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 보물상자를 열어 보상아이템을 획득하십시오.
    /// </summary>
    public static string MSG_CHOOSE_BOX()
    {
        string[] ms = { "Choose Treasure Box ...", "보물상자를 열어 보상아이템을 획득하십시오.", "報酬ボックスを選んでください。", "選擇獎賞箱子" };
        return ms[Version.LANGUAGE_ID];
    }


    /// <summary>
    /// The amount is spliced in verbatim, so the caller decides digit grouping. For example, "500"
    /// gives "You Obtained 500 Gold". Only the Korean wording mentions the treasure box.
    /// </summary>
    public static string GetMsg_ObtainedGoldBox(string box_reward_gold)
    {
        string result = string.Empty;

        if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH)
        {
            result = "You Obtained " + box_reward_gold + " Gold";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.KOREA)
        {
            result = "보물 상자에서 " + box_reward_gold + "골드를 획득하셨습니다.";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
        {
            result = box_reward_gold + "ゴールドを獲得しました。";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.HK)
        {
            result = "你獲得了" + box_reward_gold + "黃金。";
        }
        // This is the empty string when LANGUAGE_ID is not 0 to 3.
        return result;
    }


    #endregion

    #region ==================PROFILE_MAIN============

    /// <summary>
    /// 클래스
    /// </summary>
    public static string WRD_CLASS()
    {
        string[] ms = { "Class", "클래스", "クラス", "類別" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 공격력
    /// </summary>
    public static string WRD_ATTACKPOWER()
    {
        string[] ms = { "Attack", "공격력", "攻撃力", "攻擊力" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 방어력
    /// </summary>
    public static string WRD_DEFENSE()
    {
        string[] ms = { "Defense", "방어력", "防御力", "防禦力" };
        return ms[Version.LANGUAGE_ID];
    }


    /// <summary>
    /// 게임을 종료 하시겠습니까?
    /// </summary>
    public static string WIN_EXIT_GAME()
    {
        string[] ms = { "Do you really want to exit game?", "게임을 종료 하시겠습니까?", "終了しますか？", "確定要離開遊戲嗎？" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 정말로 캐릭터를 삭제하시겠습니까?
    /// </summary>
    public static string WIN_DEL_CHAR()
    {
        string[] ms = { "Do you really want to\ndelete the Character ?", "정말로 캐릭터를 삭제하시겠습니까?", "キャラクターを削除しますか？", "確定要刪除角色嗎？" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 레벨업! AP가 모두 회복됬습니다.
    /// </summary>
    public static string MSG_LEVELUP_AP_RECHARED()
    {
        // Slot 3 repeats the English text.
        string[] ms = { "Level Up! AP recharged!", "레벨업! AP가 모두 회복됬습니다.", "レベルアップ！ＡＰが全部回復されました！", "Level Up! AP recharged!" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 나이트
    /// </summary>
    public static string WRD_CLASS_KNIGHT()
    {
        // The class names in slot 3 are English, not Chinese.
        string[] ms = { "Knight", "나이트", "ナイト", "Knight" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 프리스트
    /// </summary>
    public static string WRD_CLASS_PRIEST()
    {
        string[] ms = { "Priest", "프리스트", "プリースト", "Priest" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 아처
    /// </summary>
    public static string WRD_CLASS_ARCHER()
    {
        string[] ms = { "Archer", "아처", "アーチャー", "Archer" };
        return ms[Version.LANGUAGE_ID];

    }
    #endregion

    #region ==================HELP_INFO================
    /// <summary>
    /// 지원 이메일
    /// </summary>
    public static string MSG_HELP_MENU()
    {
        // The contact address differs by language: slots 0 and 3 share one, Korean and Japanese
        // each have their own. The Japanese entry spans three lines through embedded \n.
        string[] ms = { "Support email : support@publisher.example", "이메일 문의 : help@developer.example", "お手数ですが、\nお問い合わせはこちらからお願いします。\nhelp.jp@developer.example", "Support email : support@publisher.example" };
        return ms[Version.LANGUAGE_ID];
    }
    #endregion

    #region ==================EQUIP================

    /// <summary>
    /// 레벨업!! 축하드립니다!!
    /// </summary>
    public static string MSG_LEVELUP()
    {
        string[] ms = { "Level UP!! Congratulation!!", "레벨업!! 축하드립니다!!", "レベルアップしました!!おめでとうございます♪", "Level UP!! Congratulation!!" };
        return ms[Version.LANGUAGE_ID];
    }
    #region ==================EQUIP_ITEM================
    /// <summary>
    /// 내 아이템 정보를 불러오지 못했습니다.
    /// </summary>
    public static string MSG_LOAD_OWNEDITEMLIST_FAILED()
    {
        string[] ms = { "Failed to Load OwnedItem List", "내 아이템 정보를 불러오지 못했습니다.", "アイテム情報の読み込み失敗", "載入物品資訊失敗" };
        return ms[Version.LANGUAGE_ID];
    }
    #endregion

    #region ==================ITEM_MALL================
    /// <summary>
    /// 루비가 부족합니다.\n루비 구매 창을 여시겠습니까?
    /// </summary>
    public static string WIN_BUY_RUBY()
    {
        string[] ms = { "Not Enough Ruby\nDo you want to buy Ruby?", "루비가 부족합니다.\n루비 구매 창을 여시겠습니까?", "ルビが足りません。\nルビを購入しますか？", "紅寶石不足。 \n 你確定要購買紅寶石嗎？" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 장착중
    /// </summary>

    public static string WRD_EQUIPED()
    {
        string[] ms = { "Equiped", "장착중", "装備中", "裝備中" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 보유중
    /// </summary>

    public static string WRD_OWNED()
    {
        string[] ms = { "Owned", "보유중", "所持中", "持有中" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 레벨
    /// </summary>

    public static string WRD_LEVEL()
    {
        string[] ms = { "Level", "레벨", "レベル", "等級" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 골드가 부족합니다.
    /// </summary>

    public static string MSG_NOT_ENOUGH_GOLD()
    {
        string[] ms = { "Not Enough Gold", "골드가 부족합니다.", "ゴールドが足りません。", "黃金不足" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 레벨이 맞지 않습니다.
    /// </summary>

    public static string MSG_NOT_ENOUGH_LEVEL()
    {
        string[] ms = { "Not match Level", "레벨이 맞지 않습니다.", "レベルが合いません。", "等級不符" };
        return ms[Version.LANGUAGE_ID];
    }

    #region ==================RUBY_BUY================
    /// <summary>
    /// 구매 진행 중입니다...
    /// </summary>
    public static string MSG_BUYRUBY_ING()
    {
        string[] ms = { "Purchasing ...", "구매 진행 중입니다...", "購入しています。", "購買中" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 정상적으로 루비구매가 이루어졌습니다.
    /// </summary>
    public static string MSG_BUYRUBY_SUCCESSFULL()
    {
        string[] ms = { "Purchase Ruby Successfull", "정상적으로 루비구매가 이루어졌습니다.", "ルビ購入完了", "購買紅寶石成功" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 루비구매가 실패하였습니다
    /// </summary>
    public static string MSG_BUYRUBY_FAILED()
    {
        string[] ms = { "Purchase Ruby Failed..", "루비구매가 실패하였습니다", "ルビ購入失敗", "購買紅寶石失敗" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 거래가 취소되었습니다.
    /// </summary>
    public static string MSG_BUYRUBY_CANCEL()
    {
        string[] ms = { "Purchase Ruby Canceled", "거래가 취소되었습니다.", "ルビ購入取消", "取消購買紅寶石" };
        return ms[Version.LANGUAGE_ID];
    }
    #endregion

    #region ==================EQUIP_MALL================

    /// <summary>
    /// 코스튬 보기 모드 ON
    /// </summary>
    public static string MSG_COSTUME_VIEW_ON()
    {
        string[] ms = { "Costume View ON", "코스튬 보기 모드 ON", "コスチュームモードON", "檢視服裝模式ON" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 코스튬코스튬 보기 모드 OFF
    /// </summary>
    public static string MSG_COSTUME_VIEW_OFF()
    {
        string[] ms = { "Costume View OFF", "코스튬코스튬 보기 모드 OFF", "コスチュームモードOFF", "檢視服裝模式OFF" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 수량
    /// </summary>
    public static string WRD_COUNT()
    {
        string[] ms = { "Qantity", "수량", "数量", "數量" };
        return ms[Version.LANGUAGE_ID];
    }


    #endregion
    #endregion
    #endregion
    #region ==================PROFILE================
    /// <summary>
    /// 성별이 맞지 않습니다.
    /// </summary>
    public static string MSG_NOT_MATCH_GENDER()
    {
        string[] ms = { "It does not match a gender", "성별이 맞지 않습니다.", "性別が合いません。", "性別不符" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 클래스가 맞지 않습니다.
    /// </summary>

    public static string MSG_NOT_MATCH_CLASS()
    {
        string[] ms = { "It does not match a class", "클래스가 맞지 않습니다.", "クラスが合いません。", "類別不符" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 캐릭터의 성별을 변경하시겠습니까?
    /// </summary>
    public static string MSG_CHANGE_GENDER()
    {
        string[] ms = { "Do you want to change the character's gender?", "캐릭터의 성별을 변경하시겠습니까?", "キャラクターの性別を変更しますか？", "你確定要更改角色的性別嗎？" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 캐릭터의 성별을 변경하였습니다.
    /// </summary>
    public static string MSG_CHANGED_GENDER_SUCCESS()
    {
        string[] ms = { "The character's gender has been changed", "캐릭터의 성별을 변경하였습니다.", "キャラクターの性別を変更しました。", "角色性別已經變更。" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 캐릭터명을 변경했습니다.
    /// </summary>
    public static string MSG_CHANGED_NAME_SUCCESS()
    {
        string[] ms = { "The name of the character has been changed ", "캐릭터명을 변경했습니다.", "キャラクター名を変更しました。", "角色姓名已經變更。" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 인벤토리를 확장하시겠습니까?
    /// </summary>
    public static string MSG_EXPAND_INVEN()
    {
        string[] ms = { "Do you want to expand your inventory?", "인벤토리를 확장하시겠습니까?", "インベントリを拡張しますか？", "你確定要擴張你的手提包嗎？" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 인벤토리를 확장하였습니다.
    /// </summary>
    public static string MSG_EXPAND_INVEN_SUCCESS()
    {
        string[] ms = { "The inventory is expanded", "인벤토리를 확장하였습니다.", "インベントリを拡張しました。", "手提包已經擴張。" };
        return ms[Version.LANGUAGE_ID];

    }
    #endregion

    #region ==================ITEM================
    /// <summary>
    /// 개
    /// </summary>
    public static string WRD_EA()
    {
        string[] ms = { "EA", "개", "個", "個" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 강화
    /// </summary>
    public static string WRD_UPGRADE()
    {
        string[] ms = { "Upgrade", "강화", "強化", "強化" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 강화석을 구매하시겠습니까?
    /// </summary>
    public static string MSG_BUY_UPGRADE_STONE()
    {
        string[] ms = { "Do you want to purchase reinforced stone?", "강화석을 구매하시겠습니까?", "強化石を購入しますか？", "你要購買強化石嗎？" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 강화석 구매완료
    /// </summary>
    public static string MSG_BUY_UPGRADE_STONE_SUCCESS()
    {
        string[] ms = { "Purchase Reinforced Stone successfully ", "강화석 구매완료", "強化石　購入完了", "成功購買強化石。" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 아이템뽑기를 하시겠습니까?
    /// </summary>
    public static string MSG_LUCKY_BOX()
    {
        string[] ms = { "Do you want to draw a item?", "아이템뽑기를 하시겠습니까?", "ガチャを利用しますか？", "你要抽獎嗎？" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 강화할 수 있는 아이템이 없습니다
    /// </summary>
    public static string MSG_HAVE_NO_UPGRADE_ITEM()
    {
        // Only the Japanese entry adds a second line about which items can be upgraded. The other
        // languages show one line.
        string[] ms = { "No items available for upgrade", "강화할 수 있는 아이템이 없습니다", "強化できるアイテムがありません。\n（レアアイテムのみ強化できます。）", "沒有可強化的物品" };
        return ms[Version.LANGUAGE_ID];
    }





    /// <summary>
    /// 골드를 구매하시겠습니까?
    /// </summary>
    public static string MSG_BUY_GOLD()
    {
        string[] ms = { "Will you purchase gold?", "골드를 구매하시겠습니까?", "ゴールドを購入しますか？", "你要購買黃金嗎？" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 골드 구매 완료
    /// </summary>
    public static string MSG_BUY_GOLD_SUCCESS()
    {
        string[] ms = { "Gold purchases completed", "골드 구매 완료", "ゴールド購入完了", "完成購買黃金" };
        return ms[Version.LANGUAGE_ID];
    }


    /// <summary>
    /// 완료
    /// </summary>
    public static string MSG_BILLING_SUCCESS()
    {
        // This reports a Ruby purchase despite the summary comment saying only "완료". Its wording
        // overlaps MSG_BUYRUBY_SUCCESSFULL.
        string[] ms = { "Ruby purchases completed", "루비 구매를 완료하였습니다", "ルビーを購入しました。", "完成購買紅寶石" };
        return ms[Version.LANGUAGE_ID];
    }


    /// <summary>
    /// AP 회복제를 구매하시겠습니까?
    /// </summary>
    public static string MSG_BUY_AP_POTION()
    {
        string[] ms = { "Do you want to purchase AP potion?", "AP 회복제를 구매하시겠습니까?", "AP回復剤を購入しますか？", "Do you want to purchase AP potion?" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// AP 회복제 구매완료 
    /// </summary>
    public static string MSG_BUY_AP_POTION_SUCCESS()
    {
        string[] ms = { "Purchase AP potion successfully ", "AP 회복제 구매완료 ", "AP回復剤購入完了", "Purchase AP potion successfully" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// AP 회복제를 사용하시겠습니까?
    /// </summary>
    public static string MSG_USE_AP_POTION()
    {
        string[] ms = { "Do you want to use AP potion?", "AP 회복제를 사용하시겠습니까?", "AP回復剤を使用しますか？", "Do you want to use AP potion?" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// AP 회복제 사용완료 
    /// </summary>
    public static string MSG_USE_AP_POTION_SUCCESS()
    {
        // The Korean and Japanese entries say AP was restored, while slots 0 and 3 only say the
        // potion was used.
        string[] ms = { "Use AP potion successfully ", "AP를 모두 회복하였습니다.", "APが回復しました。", "Use AP potion successfully " };
        return ms[Version.LANGUAGE_ID];
    }




    /// <summary>
    /// 행운의뽑기 쿠폰이 없습니다. 상점에서 구입가능합니다.
    /// </summary>
    public static string MSG_NOT_ENOUGH_LUCKYCOUPON()
    {
        string[] ms = { "Not Enough Luckybox Coupon ", "행운의뽑기 쿠폰이 없습니다. 상점에서 구입가능합니다.", "ガチャチケットがありません\n商店で購入できます。", "Not Enough Luckybox Coupon" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 행운의뽑기 쿠폰을 구매하시겠습니까?
    /// </summary>
    public static string MSG_BUY_LUCKY_COUPON()
    {
        string[] ms = { "Do you want to purchase Luckybox Coupon?", "행운의뽑기 쿠폰을 구매하시겠습니까?", "ガチャチケットを購入しますか？", "Do you want to purchase Luckybox Coupon?" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 행운의뽑기 쿠폰 구매 완료 
    /// </summary>
    public static string MSG_BUY_LUCKY_COUPON_SUCCESS()
    {
        string[] ms = { "Purchase Luckybox Coupon successfully ", "행운의뽑기 쿠폰 구매 완료", "ガチャチケット購入完了。\nインベントリーで確認できますよ！", "Purchase Luckybox Coupon successfully" };
        return ms[Version.LANGUAGE_ID];
    }



    /// <summary>
    /// 잭팟 골드 획득
    /// </summary>
    public static string WRD_GOLD_JACKPOT()
    {
        string[] ms = { "Jackpot !!", "잭팟 골드 획득", "★大当たり？！★", "Jackpot !!" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 등급
    /// </summary>
    public static string WRD_GRADE()
    {
        string[] ms = { "Grade", "등급", "ランク", "Grade" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 일반
    /// </summary>
    public static string WRD_GRADE_NORMAL()
    {
        string[] ms = { "Normal", "일반", "一般", "Normal" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 고급
    /// </summary>
    public static string WRD_GRADE_CASH()
    {
        string[] ms = { "Cash", "고급", "高級", "Cash" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 레어
    /// </summary>
    public static string WRD_GRADE_RARE()
    {
        string[] ms = { "Rare", "레어", "レア", "Rare" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 알림
    /// </summary>
    public static string WRD_CHAT_NOTICE()
    {
        string[] ms = { "[NOTICE]", "[알림]", "[お知らせ]", "[NOTICE]" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    ///  님이 행운의뽑기에서 레어아이템을 획득하였습니다.
    /// </summary>
    public static string MSG_GET_RARE_LUCKYBOX()
    {
        // The Korean and Japanese entries begin with an honorific that follows a name, so the
        // caller is expected to put the player's name in front. The English and slot-3 entries
        // start with "has", which reads the same way.
        string[] ms = { "has obtained rara item from lucky box", "님이 행운의뽑기에서 레어아이템을 획득하였습니다.", "様がガチャからレアアイテムを獲得しました。", "has obtained rara item from lucky box" };
        return ms[Version.LANGUAGE_ID];
    }


    /// <summary>
    /// 데미지
    /// </summary>
    public static string WRD_DAMAGE()
    {
        string[] ms = { "Damage", "데미지", "ダメージ", "Damage" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 이 아이템을 구매하시겠습니까?\n(현금:999원이 결제됩니다)
    /// </summary>
    public static string GetMsg_RubyBuyConfirm(string price)
    {
        string result = string.Empty;

        if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH)
        {
            result = "Will you purchase this item?\n(US$ " + price + " will be charged)";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.KOREA)
        {
            result = "이 아이템을 구매하시겠습니까?\n(현금:" + price + "원이 결제됩니다)";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
        {
            result = "このアイテムを購入しますか？\n(" + price + "円が決済されます。)";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.HK)
        {
            result = "你要購買此物品嗎？\n（將會花費$" + price + "美金）";
        }

        return result;
    }

    /// <summary>
    /// 님이  999 강화에 성공하였습니다.
    /// </summary>
    public static string GetMsg_UpgradeSuccessful(string itemName, int grade)
    {
        string result = string.Empty;

        if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH)
        {
            result = " Upgrade successful (" + itemName + "+" + grade.ToString() + ")";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.KOREA)
        {
            result = "님이  " + itemName + " +" + grade.ToString() + " 강화에 성공하였습니다.";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
        {
            // itemName is not part of this string.
            result = "様が+" + grade.ToString() + "強化に成功しました。";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.HK)
        {
           result = " Upgrade successful (" + itemName  + "+" + grade.ToString() +  ")";
        }
        // This is string.Empty when no language branch matched.
        return result;

    }
    #endregion

    #region==================POP_UP================
    /// <summary>
    /// 이미 획득한 골드와 경험치를 포기하시겠습니까?
    /// </summary>
    public static string WIN_GIVEUP()
    {
        string[] ms = { "Do you really want to \n give up EXP and GOLD ?", "이미 획득한 골드와 경험치를 포기하시겠습니까?", "今まで獲得したゴールドと経験値を\nあきらめますか？", "你真的要放棄經驗值\n和黃金嗎？" };
        return ms[Version.LANGUAGE_ID];

    }
    #endregion

    #region  ==================LOGIN=================
    /// <summary>
    /// Press 'Back' key to exit game
    /// </summary>
    public static string MSG_EXIT_GAME()
    {
        // The Korean entry tells the player to press Back once more. The other entries only say to
        // press Back.
        string[] ms = { "Press 'Back' key to exit game", "'뒤로가기'를 한번더 눌러 종료하십시오.", "Backを押してゲームを終了してください。", "點擊「返回」鍵離開遊戲。" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// Guest login is not available at Heave Sword.
    /// </summary>
    public static string MSG_GUEST_LOIN_NO()
    {
        string[] ms = { "Guest login is not available at Heave Sword.", "헤븐소드는 Guest 로그인을 하실수 없습니다", "ヘブン・ソードはゲストログインできません。", "天堂之劍不支援訪客登入。" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// Guest는 앱을 삭제할경우  데이터가 모두 사라집니다.
    /// </summary>
    public static string MSG_GUEST_LOGIN_WARNING()
    {
        string[] ms = { "All data will be removed if played with Guest login", "Guest는 앱을 삭제할경우  데이터가 모두 사라집니다", "ゲストでプレイすると、アプリが削除された場合、プレイデータも一緒に削除されます。", "如果以訪客身份登入，刪除應用程式後，所有資料也會被刪除。" };
        return ms[Version.LANGUAGE_ID];
    }
    #endregion

    #region  ==================FRIEND=================

    /// <summary>
    /// 업데이트 예정입니다.
    /// </summary>
    public static string MSG_ITS_BETA()
    {
        string[] ms = { "To be updated", "업데이트 예정입니다.", "アップデート予定です。", "即將更新" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 친구로 등록하였습니다.
    /// </summary>
    public static string MSG_ADD_FRIEND_SUCCESS()
    {
        string[] ms = { "Add friend Successfull", "친구로 등록하였습니다.", "友達追加完了", "添加好友成功" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 친구 등록 실패
    /// </summary>
    public static string MSG_ADD_FRIEND_FAILED()
    {
        string[] ms = { "Add friend Failed", "친구 등록 실패", "友達追加失敗", "添加好友失敗" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 친구리스트에서 삭제하였습니다
    /// </summary>
    public static string MSG_DEL_FRIEND_SUCCESS()
    {
        string[] ms = { "Delete friend Successfull", "친구리스트에서 삭제하였습니다", "友達削除完了", "刪除好友成功" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 친구 삭제 실패
    /// </summary>
    public static string MSG_DEL_FRIEND_FAILED()
    {
        string[] ms = { "Delete friend Failed", "친구 삭제 실패", "友達削除失敗", "刪除好友失敗" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 제할 친구를 선택해 주세요
    /// </summary>
    public static string MSG_NO_SELECTED_FRIEND()
    {
        string[] ms = { "Select friend to delete", "제할 캐릭터를 선택해 주세요", "削除する友達を選んでください。", "點擊朋友刪除" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 친구리스트에 추가하시겠습니까?
    /// </summary>
    public static string WIN_ADD_FRIEND()
    {
        string[] ms = { "Do you want to add friend?", "친구리스트에 추가하시겠습니까?", "友達リストに追加しますか？", "你確定要添加朋友嗎？" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 친구를 리스트에서 삭제하시겠습니까?
    /// </summary>
    public static string WIN_DEL_FRIEND()
    {

        string[] ms = { "Do you want to delete friend?", "친구를 리스트에서 삭제하시겠습니까?", "友達を削除しますか？", "你確定要移除朋友嗎？" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 친구요청을 취소하였습니다
    /// </summary>
    public static string MSG_CANCEL_REQ_FRIEND_SUCCESS()
    {
        string[] ms = { "Cancel friend request!", "친구요청을 취소하였습니다", "友達要請を取り消しました", "Cancel friend request!" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 친구요청을 하였습니다
    /// </summary>
    public static string MSG_SENT_REQ_FRIEND()
    {
        string[] ms = { "Sent Request friend", "친구요청을 하였습니다", "友達要請をしました。", "Sent Request friend" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    ///  친구요청을 거절하였습니다
    /// </summary>
    public static string MSG_REJECT_REQ_FRIEND()
    {
        string[] ms = { "Reject Request friend", "친구요청을 거절하였습니다", "友達要請を拒みました", "Reject Request friend" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 친구요청을 수락하였습니다
    /// </summary>
    public static string MSG_ACCEPT_FRIEND()
    {
        // The Japanese slot holds the English text.
        string[] ms = { "Accepted friend's request", "친구요청을 수락하였습니다", "Accepted friend's request", "Accepted friend's request" };
        return ms[Version.LANGUAGE_ID];
    }


    /// <summary>
    /// 메시지를 입력해 주세요.
    /// </summary>
    public static string MSG_MAIL_MESSAGE()
    {
        string[] ms = { "Please Enter Your Message", "메시지를 입력해 주세요.", "メッセージを入力してください。", "請輸入你的訊息。" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 제목을 입력해 주세요.
    /// </summary>
    public static string MSG_MAIL_TITLE()
    {
        string[] ms = { "Please Enter Mail Title", "제목을 입력해 주세요.", "題名を入力してください。", "請輸入你的電郵主旨。" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 수신인을 입력해 주세요.
    /// </summary>
    public static string MSG_MAIL_TONAME()
    {
        string[] ms = { "Please Enter Name to recieve", "수신인을 입력해 주세요.", "受信先を入力してください。", "請輸入收信人的姓名。" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 메일을 보냈습니다.
    /// </summary>
    public static string MSG_MAIL_SEND_SUCCESS()
    {
        string[] ms = { "Send Mail Successfull", "메일을 보냈습니다.", "メール送信", "成功發出電郵" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 메일을 삭제하였습니다.
    /// </summary>
    public static string MSG_MAIL_DELETE_SUCCESS()
    {
        string[] ms = { "Delete Mail Successfull", "메일을 삭제하였습니다.", "メールを削除しました。", "成功刪除電郵" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 첨부된 아이템/골드를 획득하였습니다
    /// </summary>
    public static string MSG_MAIL_GET_ITEM()
    {
        string[] ms = { "Item/gold has been received in mailbox", "첨부된 아이템/골드를 획득하였습니다", "添付されていたアイテム/ゴールドを獲得しました。", "已經在郵箱收到物品/黃金" };
        return ms[Version.LANGUAGE_ID];
    }
    #endregion

    #region ==================FELLOW================
    /// <summary>
    /// 용병을 고용하였습니다.
    /// </summary>
    public static string MSG_HIRE_FELLOW_SUCCESSFULL()
    {
        string[] ms = { "You hired a mercenary", "용병을 고용하였습니다.", "傭兵を雇いました。", "你聘用了僱傭兵" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 레벨이 낮아 이용할 수없습니다.
    /// </summary>
    public static string MSG_FELLOW_LEVEL_LIMIT()
    {
        // Only Japanese and Chinese state the level 18 threshold. The English and Korean texts
        // give no number.
        string[] ms = { "Unable to use this system due to low level", "레벨이 낮아 이용할 수없습니다.", "レベルが低いため、利用できません。(18レベル以上利用可能)", "等級過低，無法使用此系統（必須為18級以上）" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 용병계약 중도 해지 완료
    /// </summary>
    public static string MSG_DELETED_FELLOW()
    {
        string[] ms = { "Canceled a mercenary contract in the term of a contract", "용병계약 중도 해지 완료", "傭兵契約の中途解除完了", "完成解除僱傭兵契約" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 정말로 용병계약을 중도 해지하시겠습니까? \n비용은 환불되지 않습니다.
    /// </summary>
    public static string NW_DELETE_FELLOW()
    {
        string[] ms = { "Do you really want to cancel a mercenary contract in the term of a contract?\nThe cost is not refundable", "정말로 용병계약을 중도 해지하시겠습니까? \n비용은 환불되지 않습니다.", "本当に傭兵契約を中途解除しますか？\n費用を返還されません。", "你確定要解除僱傭兵契約嗎？\n將不會獲得退款。" };
        return ms[Version.LANGUAGE_ID];
    }
    #endregion

    #region ==================BASE_ITEM================

    /// <summary>
    /// 유효하지 않은 문자입니다.
    /// </summary>
    public static string MSG_INVALID_CHAT()
    {
        string[] ms = { "It is not valid", "유효하지 않은 문자입니다.", "正しくない文字です。", "不是有效的文字" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 아이템을 정말 버리시겠습니까?\n버린후에는 복구가 안됩니다.
    /// </summary>
    public static string MSG_REMOVE_ITEM()
    {
        string[] ms = { "Do you really want to delete the item?\nAfter deleting, the item is not restored", "아이템을 정말 버리시겠습니까?\n버린후에는 복구가 안됩니다.", "アイテムを本当に捨てますか？\n捨てると復旧できません。", "你確定要刪除此物品？\n刪除後將無法復原。" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 아이템이 삭제되었습니다.
    /// </summary>
    public static string MSG_ITEM_REMOVED()
    {
        string[] ms = { "The item is deleted", "아이템이 삭제되었습니다.", "アイテムが削除されました。", "已刪除此物品" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 이미 장착된 아이템입니다.
    /// </summary>
    public static string MSG_ALREADY_EQUIPED()
    {
        string[] ms = { "The item is already equipped", "이미 장착된 아이템입니다.", "既に装着されたアイテムです。", "已裝上此物品" };
        return ms[Version.LANGUAGE_ID];
    }
    #endregion

    #region ==================AUCTION================

    /// <summary>
    /// 즉시 구매를 하시겠습니까?
    /// </summary>
    public static string MSG_BUY_AUCTION()
    {
        string[] ms = { "Buyout?", "즉시 구매를 하시겠습니까?", "いますぐ購入しますか？", "要直接購買嗎？" };
        return ms[Version.LANGUAGE_ID];
    }


    /// <summary>
    /// 아이템 즉시 구매 완료
    /// </summary>
    public static string MSG_BUY_AUCTION_SUCCESS()
    {
        string[] ms = { "Buyout completed", "아이템 즉시 구매 완료", "アイテム即決完了", "完成直接購買" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 종료일
    /// </summary>
    public static string WRD_AUCTION_END_DATE()
    {
        string[] ms = { "End Date", "종료일", "終了日", "完結日期" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 즉시구매가
    /// </summary>
    public static string WRD_AUCTION_BUY_NOW_PRICE()
    {
        string[] ms = { "Buyout Price", "즉시구매가", "即決価格", "直接購買價" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 경매장에 아이템을 등록하였습니다.
    /// </summary>
    public static string MSG_REG_AUCTION_SUCCESS()
    {
        // The English entry is a two-word label, while the other languages are full sentences
        // confirming registration.
        string[] ms = { "Auction Item", "경매장에 아이템을 등록하였습니다", "オークションにアイテムを登録しました。", "已在競賣場登錄物品" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 입찰최고가
    /// </summary>
    public static string WRD_AUCTION_MAX_PRICE()
    {
        string[] ms = { "Maximum Bid", "입찰최고가", "現在の価格", "最高價格" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 판매자
    /// </summary>
    public static string WRD_AUCTION_SELLER()
    {
        string[] ms = { "Seller", "판매자", "販売者", "賣家" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 경매 등록을 취소하였습니다.
    /// </summary>
    public static string MSG_CANCEL_AUCTION_SUCCESS()
    {
        // The English entry is a single word, while the others are full sentences.
        string[] ms = { "Cancel", "경매 등록을 취소하였습니다.", "アイテム登録を取り消しました。", "取消競賣登錄" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 아이템명
    /// </summary>
    public static string WRD_AUCTION_ITEM_NAME()
    {
        string[] ms = { "Item name", "아이템명", "アイテム名", "物品名稱" };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 이하
    /// </summary>
    public static string WRD_UNDER()
    {
        string[] ms = { "Under", "이하", "以下", "以下" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 입력값이 올바르지 않습니다
    /// </summary>
    public static string MSG_INVALID_INPUT()
    {
        string[] ms = { "Incorrect value", "입력값이 올바르지 않습니다", "再度ご入力ください。", "價值不正確" };
        return ms[Version.LANGUAGE_ID];
    }
    #endregion

    #region ==================REWARD================

    /// <summary>
    /// 경험치 100를 추가로 획득하여\n총 경험치 200를 획득하시겠습니까?
    /// </summary>
    public static string GetMsg_ExpDouble(int exp)
    {
        string result = string.Empty;

        if (Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH)
        {
            // The total comes first and the extra amount second here, which is the reverse of the
            // Korean and Japanese order.
            result = "Receive \n " + (exp * 2).ToString() + " with additional EXP " + exp.ToString() + "?";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.KOREA)
        {
            result = "경험치 " + exp.ToString() + "를 추가로 획득하여 \n총 경험치 " + (exp * 2).ToString() + "를 획득하시겠습니까? ";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
        {
            result = "経験値 " + exp.ToString() + "を追加獲得し、 \n" + (exp * 2).ToString() + "を獲得しますか？ ";
        }
        else if (Version.LANGUAGE_ID == (int)Version.eLanguage.HK)
        {
            result = "獲得[" + (exp * 2).ToString() + "]和額外經驗值嗎？";
        }

        // This is empty for a LANGUAGE_ID outside 0 to 3.
        return result;
    }

    #endregion

    #region ==================LOGIN================

    /// <summary>
    /// 네트워크 연결을 확인해주시고 다시 실행해주세요
    /// </summary>
    public static string MSG_NETWORK_ERROR()
    {
        string[] ms = { "Please run the game again after connecting to network", "네트워크 연결을 확인해주시고 다시 실행해주세요", "ネットワークの状態をご確認下さい。", "請確認網絡連接狀態後再運行遊戲。" };
        return ms[Version.LANGUAGE_ID];
    }


    /// <summary>
    /// MSG_SHOULD_CHECK_CLAUSE
    /// </summary>
    public static string MSG_SHOULD_CHECK_CLAUSE()
    {
        string[] ms = { "Please agree to the terms of use", "이용약관을 반드시 동의하시고 이용해주세요", "利用規約に必ず同意頂き、ご利用ください.", "Please agree to the terms of use" };
        return ms[Version.LANGUAGE_ID];
    }


    /// <summary>
    /// Wrong Password confirm
    /// </summary>
    public static string MSG_PASSWORD_COMFIRM_ERROR()
    {
        string[] ms = { "Wrong Password confirm", "패스워드를 확인해 주세요", "パースワードをご確認ください。", "Wrong Password confirm" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// Please use valid email address
    /// </summary>
    public static string MSG_INVALID_EMAIL()
    {
        string[] ms = { "Please use valid email address", "정상적인 이메일주소가 아닙니다", "メールアドレスが正しくありません", "Please use valid email address" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// Wrong ID length (6~50)
    /// </summary>
    public static string MSG_WRONG_ID_LENGTH()
    {
        // The English, Korean and Japanese entries state a 6 to 50 ID length. This class does not
        // enforce it; it only words the message.
        string[] ms = { "Wrong ID length (6~50)", "ID는 6글자 이상 50 이하로 입력해주세요", "IDは6文字以上50文字以下に設定してください", "Wrong ID length (6~50)"  };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// Wrong Password length (6~10)
    /// </summary>
    public static string MSG_WRONG_PWD_LENGTH()
    {
        // This states a 6 to 10 password length. Validation happens elsewhere, and the numbers
        // here must be kept in step with it by hand.
        string[] ms = { "Wrong Password length (6~10)", "패스워드는 6글자이상 10글자이하로 입력해주세요", "パスワードは6文字以上10文字以下に設定してください", "Wrong Password length (6~10)" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// Please use email for ID
    /// </summary>
    public static string MSG_USE_EMAIL_FOR_ID()
    {
        string[] ms = { "Please use email for ID", "ID는 이메일 주소로 입력해주세요", "IDはメールアドレスを入力してください", "Please use email for ID" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 추천인코드
    /// </summary>
    public static string WRD_REG_ACCOUNT_CODE()
    {
        string[] ms = { "Reference\nCode", "추천인코드", "紹介者コード", "推薦人代碼" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 코드 등록 완료
    /// </summary>
    public static string MSG_REG_ACCOUNT_CODE_SUCCESS()
    {
        string[] ms = { "Code insert completed", "코드 등록 완료", "コード登録完了", "完成輸入代碼" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 추천인코드
    /// </summary>
    public static string MSG_REG_ACCOUNT_CODE_NOTICE()
    {
        // The reward named differs by language, and only Japanese omits the one-time note. Change
        // them together if the offer changes.
        string[] ms = { "Receive gift item for \n reward after inserting\nreference code (One time only)", "추천인 코드를 입력하면\n보상으로 선물아이템을 받으실수 있습니다.\n(1회만 입력 가능합니다.)", "紹介者コードナンバーを入力して頂いた方には\nガチャや様々なアイテムが買えるルビーを\nプレゼントしますよ！", "輸入推薦人代碼後， \n可以獲得紅寶石獎賞。（只限輸入一次）" };
        return ms[Version.LANGUAGE_ID];

    }
    /// <summary>
    /// 추천인 코드를 입력해주세요
    /// </summary>
    public static string MSG_NONE_ACCOUNT_CODE_ERROR()
    {
        string[] ms = { "Please insert code", "추천인 코드를 입력해주세요", "紹介者コードを入力してください。", "Please insert code" };
        return ms[Version.LANGUAGE_ID];

    }

    /// <summary>
    /// 내 코드
    /// </summary>
    public static string WRD_MY_ACCOUNT_CODE()
    {
        string[] ms = { "My code", "내 코드", "あなたのコード", "我的代號" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 내 코드를 다른유저가 추천인으로 입력하면\n퍼펙트포션(캐시)을 보상으로 받습니다.
    /// </summary>
    public static string MSG_MY_ACCOUNT_CODE_NOTICE()
    {
        // Only the Japanese entry mentions a limit of 10 times.
        string[] ms = { "Potion(cash) is rewared if others refered your code", "내 코드를 다른유저가 추천인으로 입력하면\n퍼펙트포션(캐시)을 보상으로 받습니다.", "あなたのコードが招待コードとして入力されると、\nルビがプレゼントされます！(10回のみ)", "如果有別的玩家輸入你的代號，你就可以獲得紅寶石獎賞。" };
        return ms[Version.LANGUAGE_ID];

    }
    #endregion

    #region ==================Prologue================

    /// <summary>
    /// 헤븐소드 프롤로그
    /// </summary>
    public static string PROLOGUE_TITLE_0()
    {
        // Every prologue accessor has string.Empty in the Chinese slot, so Chinese players get
        // blank prologue text rather than an exception. Code that skips or hides empty lines has
        // to allow for that.
        string[] ms = { "The prologue of 'Heaven Sword'", "헤븐소드 프롤로그", "ヘブンソード・プロローグ", string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 여신 카야와 악신 셰크논의 전쟁
    /// </summary>
    public static string PROLOGUE_TITLE_1()
    {
        string[] ms = { "The war between \nthe goddess Kaya and the devil Seknon", "여신 카야와 악신 셰크논의 전쟁", "女神カヤと魔神シェクノンの戦争", string.Empty };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 헤븐 소드 그리고 헤븐 월드
    /// </summary>
    public static string PROLOGUE_TITLE_2()
    {
        string[] ms = { "Heaven Sword and Heaven World", "헤븐 소드 그리고 헤븐 월드", "ヘブンソード、そしてヘブン王国", string.Empty };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 헤븐 왕국의 쇠퇴
    /// </summary>
    public static string PROLOGUE_TITLE_3()
    {
        string[] ms = { "The decline of kingdom", "헤븐 왕국의 쇠퇴", "王国の衰退", string.Empty };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 헤븐 소드의 등장
    /// </summary>
    public static string PROLOGUE_TITLE_4()
    {
        string[] ms = { "The Appearance of Heaven Sword", "헤븐 소드의 등장", "ヘブンソードの登場", string.Empty };
        return ms[Version.LANGUAGE_ID];
    }
    /// <summary>
    /// 악의 세력을 막고 대륙을 구하라
    /// </summary>
    public static string PROLOGUE_TITLE_5()
    {
        string[] ms = { "Defeat devil forces and save the continent", "악의 세력을 막고 대륙을 구하라", "悪の勢力から大陸を救え", string.Empty };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// Welcome. you are going to search a Heaven Sword.
    /// </summary>
    public static string PROLOGUE_1_1()
    {
        string[] ms = { "Welcome. you are going to search a Heaven Sword.", "헤븐 소드를 찾아나선 당신을 환영 합니다!", "ヘブンソード探しの旅へようこそ！", string.Empty };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// The goddess Kaya called a mother of the continent and the devil Seknon controling<br/>the underworld are in the world together, and the Heaven Sword is also there.
    /// </summary>
    public static string PROLOGUE_1_2()
    {
        // The line breaks are embedded \n, matching the <br/> marks in the summary, so the
        // on-screen layout follows these breaks.
        string[] ms = { "The goddess Kaya called a mother of the continent and the devil Seknon controling\nthe underworld are in the world together, and the Heaven Sword is also there.", "헤븐 소드가 있는 이 세계는 대륙의 어머니라고 불리는 여신 '카야'와 지하 세계를\n관장하는 마신 '셰크논'이 공존하는 세계 입니다.", "ヘブンソードが存在するこの世界は天界を治めている女神「カヤ」と\n下界を治めている魔神「シェクノン」が共存しております。", string.Empty };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// Seknon attacked the upperworld for dominating with devils and undeads in the past,<br/>but the power of Kaya, the union of brave heroes like you, and the Heaven Sword made<br/>him go back to the underworld again.
    /// </summary>
    public static string PROLOGUE_1_3()
    {
        string[] ms = { "Seknon attacked the upperworld for dominating with devils and undeads in the past,\nbut the power of Kaya, the union of brave heroes like you, and the Heaven Sword made\nhim go back to the underworld again.", "과거 셰크논은 지상 세계를 지배하기 위해 악마와 언데드들을 이끌고 \n지상 세계를 공격했지만, 여신 카야의 힘과 지상 세계에서 당신과 같이 용기 \n있는 영웅들의 연합 그리고 헤븐 소드가 있었기에 악신 셰크논은 다시 지하 세계로 \n돌아가야 했습니다.", "昔、魔神シェクノンは悪魔達を率いて天界を支配するために攻め込んだが、\n女神カヤの力と世界各地からあなたのような勇気ある英雄たちの連合軍、\nそしてヘブンソードのおかげで魔神シェクノンから天界を守ることができました。", string.Empty };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// The Heaven Sword is not real but a fist-sized bead.<br/>If you hold the Heaven Sword in your hand, it will turn into some weapon that you want.
    /// </summary>
    public static string PROLOGUE_2_1()
    {
        string[] ms = { "The Heaven Sword is not real but a fist-sized bead.\nIf you hold the Heaven Sword in your hand, it will turn into some weapon that you want.",
            "헤븐 소드는 실제 검이 아니라 신이 만든 주먹만한 구슬 입니다. \n그것을 손으로 잡으면 사람이 원하는 무기가 되는 것이 바로 헤븐 소드 입니다.",
            "ヘブンソードとは実際の剣ではなく、神が作り出したこぶしほどの玉のことです。\nそれを手に持つと取った人が望む武器に変わる。それがヘブンソードの大きな特徴です。",
            string.Empty };
        return ms[Version.LANGUAGE_ID];
    }


    /// <summary>
    /// The Heaven Sword called the sword of heaven represents the kingdom of Heaven.<br/>There is no way to check the sword was made in the heaven or not.
    /// </summary>
    public static string PROLOGUE_2_2()
    {
        string[] ms = { "The Heaven Sword called the sword of heaven represents the kingdom of Heaven.\nThere is no way to check the sword was made in the heaven or not.", 
                          "천국의 검이라고 불리는 헤븐 소드는 헤븐 왕국을 상징하는 검 입니다. \n이 검이 정말로 천국에서 만들어진 것인지 그 사실을 알 수 있는 방법은 없습니다.", 
                          "天界の剣と呼ばれるヘブンソードはヘブン王国を象徴する剣であります。\n実際に、この剣が本当に天界で作られたものなのかは誰も本当の事は知りません。",
                          string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// It is certain that a bunch of devils of Seknon took continental people's life away<br/>a thousand years ago and threw the world into despair.<br/>At that time, guardian of continent appeared and fought against the devils<br/>with Heaven Sword.
    /// </summary>
    public static string PROLOGUE_2_3()
    {
        string[] ms = { "It is certain that a bunch of devils of Seknon took continental people's life away\na thousand years ago and threw the world into despair.\nAt that time, guardian of continent appeared and fought against the devils\nwith Heaven Sword.",
                          "확실한 것은 과거 천년 전 악신 셰크논의 무리들이 대륙의 많은 생명을 빼앗고 \n세상을 절망으로 몰아세워가고 있을 때 대륙의 수호자가 나타나 헤븐 소드를 쥐고 \n악의 세력과 맞서 싸웠으며,",
                          "確かなのは千年前、魔神シェクノンが天界にいる数多くの命を奪い、\n世の中を絶望に陥れている時、天界の守護者が現れ、\nヘブンソードで悪の勢力との戦争を終わらせたという事実です。",
                          string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// After the bloody battle, devils and undeads were defeated.<br/>As the war finished, the fact that many tribes coexisted and established<br/>the Heaven kingdom is recorded in a history book in a kingdom library.
    /// </summary>
    public static string PROLOGUE_2_4()
    {
        string[] ms = { "After the bloody battle, devils and undeads were defeated.\nAs the war finished, the fact that many tribes coexisted and established\nthe Heaven kingdom is recorded in a history book in a kingdom library.", 
                          "피나는 혈전 끝에 악마와 언데드들을 물리쳤고 그 후 전쟁이 끝나자 수 많은 \n종족들이 서로 협력하여, 헤븐 왕국을 세웠다는 내용이 왕국 도서관 역사 서적에 \n기록되어 있습니다.",
                          "その後、様々な種族たちによりお互いに共存できるヘブン王国を建てたと\n歴史書に記されております。",
                          string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// The Heaven kingdom established the most powerful nation ever,<br/>but thousands of years made it become weak gradually.
    /// </summary>
    public static string PROLOGUE_3_1()
    {
        string[] ms = { "The Heaven kingdom established the most powerful nation ever,\nbut thousands of years made it become weak gradually.", 
                          "헤븐 왕국은 과거 어떠한 인간들의 집단보다도 강대한 국가를 세웠지만, \n천 년이라는 시간은 왕국을 점차 약하게 만들게 되었습니다.", 
                          "そして強大な王国となったヘブン王国だったが、\n千年という時間は王国を徐々に衰弱させていった。",
                          string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// Many prisoners left the kingdom and refused to join.<br/>Before long they asserted their own territory and started arming themselves<br/>with unknown weapons and armors no one knew where they came from.<br/>After that, the confiict between the kingdom army and prisoners arose shortly,<br/>and it was the beginning of the long war.
    /// </summary>
    public static string PROLOGUE_3_2()
    {
        string[] ms = { "Many prisoners left the kingdom and refused to join.\nBefore long they asserted their own territory and started arming themselves\nwith unknown weapons and armors no one knew where they came from.\nAfter that, the confiict between the kingdom army and prisoners arose shortly,\nand it was the beginning of the long war.", 
                          "많은 수인종족들이 왕국을 이탈하고 합류를 거부했고 얼마 후부터 자신들만의 \n영토를 주장하며, 어디서 구했는지 모를 무기와 방어구로 속속 무장하기 \n시작했습니다. 그리고는 곧 왕국군과 수인종족 간의 충돌이 일어났고 길고 긴 \n전쟁이 시작되게 되었습니다.",
                          "多数いた獣人種族が王国から離脱し、自分たちの領土だと\n主張し武装し始めた。\nその後、王国軍と獣人種族の間で衝突が起き長い戦争が始まることとなりました。",
                          string.Empty };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// As the war contiued for too long, the kingdom was faced with internal conflicts<br/>so they lost the power to guard their border.<br/>Even though savages invaded inside of the kingdom, there was no way to defeat them.
    /// </summary>
    public static string PROLOGUE_3_3()
    {
        string[] ms = { "As the war contiued for too long, the kingdom was faced with internal conflicts\nso they lost the power to guard their border.\nEven though savages invaded inside of the kingdom, there was no way to defeat them.", 
                          "전쟁이 장기화되자 왕국은 내부의 분쟁으로 더 이상 국경을 지킬 힘이 없게 되었고 \n미개척지역 야만인들이 쳐들어와도 막아낼 방법이 없어서 헤븐 왕국 국경 안으로 \n수 많은 적들이 침입해 들어오게 되었습니다.", 
                          "戦争が長期化すると王国はもう国境を守る力もなくなり、\n新たな敵、野蛮人たちも戦争に参加し、\n王国内に多くの敵が侵入してきました。",
                          string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// When people lost their hope, enormous light fell from the sky in the dark night,<br/>and there was a huge sound of explosion somewhere in the continent.<br/>In spite of the middle of the night, many people witnessed it and then strange rumors<br/>was abroad.
    /// </summary>
    public static string PROLOGUE_4_1()
    {
        string[] ms = { "When people lost their hope, enormous light fell from the sky in the dark night,\nand there was a huge sound of explosion somewhere in the continent.\nIn spite of the middle of the night, many people witnessed it and then strange rumors\nwas abroad.", 
            "사람들이 희망을 잃고 있을 때 칠흑 같이 어두운 밤 거대한 불빛이 하늘에서 \n떨어지며, 대륙 어딘가에 큰 폭음을 남겼습니다. \n한 밤중이었지만, 많은 사람들이 이것을 목격하고 여러 가지 무성한 소문이 \n돌기 시작했습니다.",
            "希望を失っていた時、巨大な光が空から落ち、\n大陸のどこかに大きな音とともに落ちました。真夜中だったが、\n多くの人々がそれを目撃して様々な噂が流れ始めました。",
            string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// A little while later a rumor that a cleric who received a divine message from<br/>the goddess Kaya showed up at a temple spread.<br/>The cleric visited the king for delivering the message without anyone knowing.<br/>After serious consideration, the king announced the message to the public.
    /// </summary>
    public static string PROLOGUE_4_2()
    {
        string[] ms = { "A little while later a rumor that a cleric who received a divine message from\nthe goddess Kaya showed up at a temple spread.\nThe cleric visited the king for delivering the message without anyone knowing.\nAfter serious consideration, the king announced the message to the public.",
        "얼마 후 신전에 여신 카야의 계시를 받은 성직자가 나타났다는 \n말이 들려왔고 그 성직자는 일반인들이 모르게 국왕을 찾아가 여신의 계시를 \n전하였는데 국왕은 고심 끝에 여신 카야의 계시를 국민들에게 발표하게 되었습니다.", 
        "数日後、神殿の女神カヤの啓示を受けた聖職者が現れ、国王を訪ね\n女神の啓示を伝えた。\n国王は苦悩の末に女神カヤの啓示を国民に発表した。",
        string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// The king announced Kaya's message "Find the Heaven Sword and save the world"<br/>to the public.<br/>The appearance of the Heaven Sword encouraged people to fight again.
    /// </summary>
    public static string PROLOGUE_4_3()
    {
        // The escaped quotes are part of the English text. The Korean and Japanese entries use
        // full-width or typographic quotes instead.
        string[] ms = { "The king announced Kaya's message \"Find the Heaven Sword and save the world\"\nto the public.\nThe appearance of the Heaven Sword encouraged people to fight again.", 
                          "국왕은 국민들에게 “헤븐소드를 찾아 세상을 구하라.”라는 여신의 뜻을 전했고 \n사람들은 헤븐 희망을 얻어 다시 싸울 용기를 얻게 되었습니다.", 
                          "国王は｢ヘブンソードを探して世界を救え｣という女神の啓示を国民に伝えた。\n人々はヘブンソードの登場に期待を抱き再び立ち上がりました。",
                          string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// The goddess message encouraged many heroes and made them wander in the continent for<br/>looking for the Heaven Sword in the legend.<br/>During their journey, they were faced with devil forces who tried to abuse the Heaven Sword.
    /// </summary>
    public static string PROLOGUE_5_1()
    {
        string[] ms = { "The goddess message encouraged many heroes and made them wander in the continent for\nlooking for the Heaven Sword in the legend.\nDuring their journey, they were faced with devil forces who tried to abuse the Heaven Sword.", 
                          "많은 영웅들이 여신의 계시를 듣고 용기를 내어 전설의 헤븐소드를 찾기 위해 \n대륙을 헤매게 되는데 그 과정에서 헤븐 소드를 악용하려는 악의 세력과 \n맞닥뜨리게 됩니다.", 
                          "多くの英雄たちが女神の啓示に従い、伝説のヘブンソードを見つける旅に出るが、\nヘブンソードを悪用しようとする悪の勢力とぶつかることになります。",
                          string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// The forces are comprised of rebels or criminals, which tried to destroy the Heaven kingdom<br/>and abuse the Heaven sword to take the power.
    /// </summary>
    public static string PROLOGUE_5_2()
    {
        string[] ms = { "The forces are comprised of rebels or criminals, which tried to destroy the Heaven kingdom\nand abuse the Heaven sword to take the power.", 
                          "이들은 반란군 또는 범죄자와 같은 이들이 뭉친 집단들로서 헤븐 왕국을 없애고 \n자신들이 그 권력을 차지하기 위해 헤븐 소드를 악용하려는 자들이었습니다.",
                          "彼らはヘブン王国を滅ぼし権力を手に入れるために\nヘブンソードを使おうとする者たちだったのです。",
                          string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// Now not only fighting against devil Seknon, but also fighting against forces trying to<br/>abuse the Heaven Sword are going to start.<br/>Finally the prelude of adventure to struggle for Heaven Sword started.
    /// </summary>
    public static string PROLOGUE_5_3()
    {
        string[] ms = { "Now not only fighting against devil Seknon, but also fighting against forces trying to\nabuse the Heaven Sword are going to start.\nFinally the prelude of adventure to struggle for Heaven Sword started.",
        "이제는 악신 셰크논과의 싸움뿐 아니라, 헤븐소드를 악용하려는 자들과의 싸움도 \n시작되려 하고 있었고 바야흐로 헤븐 소드를 쟁탈하려는 대 모험의 서막이 \n지금 시작되었습니다.",
        "魔神シェクノンとの戦いだけでなく、ヘブンソードを悪用しようとする者たちまで\nヘブンソードを争奪しようとする大冒険の幕が今始まります。",
        string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// All of us are waiting for a hero who will find the Heaven sword and bring peace to the world<br/>by defeating the devil Seknon with greedy devil forces.
    /// </summary>
    public static string PROLOGUE_5_4()
    {
        string[] ms = { "All of us are waiting for a hero who will find the Heaven sword and bring peace to the world\nby defeating the devil Seknon with greedy devil forces.", 
                          "악신 셰크논이 나타나고 개인과 집단의 욕심으로 세상을 혼란스럽게 하고 있는 \n여러 무리들이 세상에 평화를 가져다줄 영웅을 \n우리 모두가 간절히 기다리고 있습니다.", 
                          "魔神シェクノン、他の悪の勢力達より先にヘブンソードを見つけ出し、\n世の中に平和をもたらす英雄を私たちは心から待っております。",
                          string.Empty};
        return ms[Version.LANGUAGE_ID];
    }

    #endregion

    #region Event


    /// <summary>
    /// Congratulate on Level Up! Are you enjoying 3D RPG Heaven Sword?<br/>
    /// Please post a review for Heaven Sword! We will provide perfect potions(cash) for everyone who posts a review as a reward.<br/>
    /// Go to post a review now!!
    /// </summary>
    public static string EVENT_LV5()
    {
        // Only this event array has real text in all four slots. The Japanese entry is a
        // different, shorter message about review codes and gacha tickets, not a translation of
        // the others.
        string[] ms = { "Congratulate on Level Up! Are you enjoying 3D RPG Heaven Sword?\nPlease post a review for Heaven Sword! We will provide a perfect potion(cash) for everyone who posts a review as a reward.\nGo to post a review now!!", 
                          "Lv.5 달성을 축하드립니다! 3D RPG 헤븐소드~ 재밌게 즐기고 계신가요? \n이후 더욱 즐거운 헤븐소드를 위해 소중한 의견을 남겨주세요! 리뷰를 남겨주신\n모든 분들에게 퍼펙트 포션(캐시)을 선물로 드립니다.\n\n지금 리뷰를 작성하러 가기!!", 
                          "レビュー内容とコード番号を\n一緒に書いてくれた方にはガチャ\nチケットをプレゼントします！",
                          "恭喜你成功升至5級！你喜歡全3D的天堂之劍嗎？\n請替我們撰寫評論吧！我們會提供完美藥水（現金）\n給所有評論過的玩家作為獎賞。現在就去撰寫評論吧！"};
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 헤븐소드 이벤트 공지
    /// </summary>
    public static string EVENT_LV5_TITLE()
    {
        string[] ms = { "Notice of Heaven Sword Event", "헤븐소드 이벤트 공지", "ヘブンソードイベント告知", "天堂之劍活動通知" };
        return ms[Version.LANGUAGE_ID];
    }

    /// <summary>
    /// 이벤트 보상 획득! 우편함을 확인해주세요.
    /// </summary>
    public static string EVENT_NEW_VERSION()
    {
        string[] ms = { "Get event rewards! Please go to the mail box", "이벤트 보상 획득! 우편함을 확인해주세요.", "イベント報酬獲得！メールボックスを確認ください。", "得到活動報酬了！請到郵箱確認。" };
        return ms[Version.LANGUAGE_ID];
    }

    #endregion
}
