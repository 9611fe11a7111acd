/*
 * Turns a press on one of seven sub-command buttons into a battle action. Each PushSubCommand_N
 * stores its fixed index in the shared static BattleManager.battleSubCommandActNum and then calls
 * SubCommandActionBranch. That method reads the main command already held in
 * BattleManager.battleCommandActNum and picks the item target screen, a formation change or a
 * character skill routine. Start must have found the three manager objects by name before any
 * button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubCommandManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start by exact scene object name. If no object has that name, the field stays null
    /// and every later GetComponent call through it throws.
    /// </summary>
    private GameObject battleManager;
    private GameObject formationManager;
    private GameObject targetButtonManager;

    // Start is called before the first frame update
    void Start()
    {
        battleManager = GameObject.Find("BattleManager");
        formationManager = GameObject.Find("FormationManager");
        targetButtonManager = GameObject.Find("TargetButtonManager");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //サブコマンドボタン
    public void PushSubCommand_0()
    {
        // Each button differs only in the index it writes, so the branch below reads which button
        // was pressed from this static.
        BattleManager.battleSubCommandActNum = 0;
        SubCommandActionBranch();
    }

    public void PushSubCommand_1() 
    {
        BattleManager.battleSubCommandActNum = 1;
        SubCommandActionBranch();
    }
    public void PushSubCommand_2() 
    {
        BattleManager.battleSubCommandActNum = 2;
        SubCommandActionBranch();
    }
    public void PushSubCommand_3() 
    {
        BattleManager.battleSubCommandActNum = 3;
        SubCommandActionBranch();
    }
    public void PushSubCommand_4() 
    {
        BattleManager.battleSubCommandActNum = 4;
        SubCommandActionBranch();
    }
    public void PushSubCommand_5() 
    {
        BattleManager.battleSubCommandActNum = 5;
        SubCommandActionBranch();
    }
    public void PushSubCommand_6() 
    {
        BattleManager.battleSubCommandActNum = 6;
        SubCommandActionBranch();
    }

    //サブコマンドボタンのアクション分岐
    public void SubCommandActionBranch()
    {
        SoundManager.Instance.PlaySE(13);
        battleManager.GetComponent<BattleManager>().DispSubCommand(false);
        battleManager.GetComponent<BattleManager>().textMessage.GetComponent<Text>().text = string.Empty;
        // Main commands other than 5, 6 and 10 to 12 fall to the default case, so the press only
        // closes the sub-command panel and clears the message.
        switch(BattleManager.battleCommandActNum)
        {
            //アイテムコマンド
            case 5:
                targetButtonManager.GetComponent<TargetButtonManager>().DispUseItemTarget();
                break;
            //陣形コマンド
            case 6:
                // Sub-command indices start at 0 while formation numbers start at 1, so button 2
                // selects formation 3.
                BattleManager.currentFormationNum = BattleManager.battleSubCommandActNum + 1;
                formationManager.GetComponent<FomationManagerScript>().ChangeFormation();
                break;
            //スキルコマンド
            //フォルテ
            case 10:
                battleManager.GetComponent<BattleManager>().SkillActionCharacter0();
                break;
            //フレア
            case 11:
                battleManager.GetComponent<BattleManager>().SkillActionCharacter1();
                break;
            //タウル
            case 12:
                battleManager.GetComponent<BattleManager>().SkillActionCharacter2();
                break;
            default:
                break;
        }
    }

}
