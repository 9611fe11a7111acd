/// <summary>
/// 実行中のゲームのデータ。ニューゲームは何も設定しないので、初期値がそのままニューゲームになる。
/// </summary>
public static class GameData
{
    //進行
    public static int chapterNum = 1;           //節番号
    /// <summary>
    /// Kept within -1 to 1: OptionManager shows it by indexing its three names with gameDifficulty
    /// + 1.
    /// </summary>
    public static int gameDifficulty = 0;       //難易度 -1:簡単 0:普通 1:難しい
    public static bool debugModeFlag = false;
    public static int saveDataIsOnMoblie = 0;   //セーブデータの有無
    /// <summary>
    /// Seconds per character; the option screen sets 0.1, 0.05 or 0.02 and names any value from 0.1
    /// up slow, from 0.05 normal, and below that fast.
    /// </summary>
    public static float intervalForCharacterDisplay = 0.05f;   //1文字を表示する間隔
    public static int bgmNumber = 6;            //ストーリーのBGM
    public static int battleBgmNumber = 0;
    public static int battleTurnCountAll = 0;
    public static int battleCountRest = 3;      //簡単：全回復までの戦闘数
    public static int[,] batteResult = new int[3, 3];   //難易度毎の戦闘・勝利・敗北回数

    //キャラクター
    public static string[] characterName = new string[3] { "フォルテ", "フレア", "タウル" };
    // 0:HP 1:最大HP 2:MP 3:最大MP 4:攻撃 5:防御 6:魔力 7:魔法防御 8:素早さ 9:ODゲージ
    public static int[,] characterParameter = new int[3, 10] {
        { 100, 100, 20, 20, 30, 20, 10, 20, 12, 0 },
        { 120, 120, 15, 15, 35, 25, 5, 15, 10, 0 },
        { 80, 80, 40, 40, 15, 15, 30, 25, 8, 0 },
    };
    public static int[,] characterCondition = new int[3, 14];
    /// <summary>
    /// One row for each character, in characterName order, each holding the same five names.
    /// </summary>
    public static string[,] CONDITION_NAME = new string[3, 5] {
        { "正常", "出血", "凍傷", "睡眠", "戦闘不能" },
        { "正常", "出血", "凍傷", "睡眠", "戦闘不能" },
        { "正常", "出血", "凍傷", "睡眠", "戦闘不能" },
    };

    //スキル -9:なし -1:未開放 0:習得可 1以上:レベル
    public static int[,] playerSkillList = new int[3, 18] {
        { 0, -1, -1, 0, -1, -9, -9, -1, -1, 0, -1, -9, -9, -1, -9, -9, -1, -9 },
        { 0, -1, -9, -9, -1, -9, -9, -1, -9, -1, -1, -9, 0, -1, -9, -9, -1, -9 },
        { 0, -1, -1, -9, -1, -9, -9, -1, -9, 0, -1, -1, 0, -1, -9, -9, -1, -9 },
    };
    /// <summary>
    /// Columns match playerSkillList: each empty name stands where that list holds -9, e.g. row 0
    /// column 5. Row 2 column 10 (ヒール), row 0 column 4 (癒しの風) and row 2 column 12,
    /// PlayerSkillType.app, are the ones ItemManagerScript reads.
    /// </summary>
    public static string[,] skillNameList = new string[3, 18] {
        { "マイティブースター", "ジャストガード", "ガードキャンセル", "回復力アップ", "癒しの風", "", "", "風精の加護", "ウィンドクロス", "ダメージ軽減", "鼓舞", "", "", "防御時MP回復", "", "", "ターンスライド", "" },
        { "剣術", "レイジスラッシュ", "", "", "剣気集中", "", "", "ターンスパイク", "", "陣形効果アップ", "陣形変更時ゲージ保持", "", "スピードアップ", "ダブルアタック", "", "", "先制行動", "" },
        { "魔力アップ", "ファイア", "フレイムバースト", "", "アイスブラスト", "", "", "スピードアップ", "", "回復魔法", "ヒール", "パーティヒール", "回復・耐性アップ", "リフレッシュ", "", "", "リアクティブ", "" },
    };
    public static int[,] NecessaryMPList = new int[3, 7];
    public static int[] skillPoint = new int[3];
    /// <summary>
    /// Index 0 and 1 match subCommandNum 0 and 1 in ItemManagerScript.UseToTarget.
    /// </summary>
    public static string[] MAP_SKILL_NAME = new string[2] { "ヒール", "癒しの風" };

    //アイテム（第2節で受け取る）
    public static int[] itemList = new int[4];
    /// <summary>
    /// Index 0 and 1 name itemList[0] and itemList[1], the counts the story menu spends.
    /// </summary>
    public static string[] ITEM_NAME = new string[2] { "HPポーション", "MPポーション" };

    //陣形
    public static int[] formationExp = new int[8];
    public static int[] formationLevel = new int[8];
    /// <summary>
    /// Indexed like formationExp and formationLevel; both 0 and 4 carry the name 無陣.
    /// </summary>
    public static string[] FORMATION_NAME = new string[8] { "無陣", "魚鱗の陣", "方円の陣", "六芒の陣", "無陣", "長蛇の陣", "偃月の陣", "雁行の陣" };

    //敵
    public static int enemyCount = 0;
    public static int[,] enemyParameter = new int[5, 15];
    public static string[] enemyNames = new string[5];

    //マップ
    public static string[] areaName = new string[15] { "ゴブリンの森", "王都", "中央広場", "地下水路", "街はずれ", "古びた教会", "彩鉱石の鉱脈", "聖剣の遺跡", "研究室", "", "", "", "地下水路", "Tmz商会", "王城" };
}
