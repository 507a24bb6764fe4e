/*
 * Sets up a round: spawns both players at the given positions, applies each player's item from its
 * PlayerPropData, shows the player UI and starts the background music after stopping all other
 * audio.
 */
using UnityEngine;

public class GameMgr : MonoBehaviour
{
    public Transform Pos1;
    public Transform Pos2;

    public PlayerPropData date1;
    public PlayerPropData date2;

    // Start is called before the first frame update
    void Start()
    {
        //初始化玩家信息
        Singleton<PlayerMgr>.Instance.InitPlayer(Pos1, Pos2);
        // Must follow InitPlayer, which fills m_pPlayer1 and m_pPlayer2 that these calls read.
        UseItemHelper.Use(date1.playerProp,Singleton<PlayerMgr>.Instance.m_pPlayer1);
        UseItemHelper.Use(date2.playerProp, Singleton<PlayerMgr>.Instance.m_pPlayer2);

        //管UI
        Singleton<UIMgr>.Instance.ShowUI<UIPlayer>();

        // Stops all audio first so sound left over from an earlier scene does not overlap the new
        // BGM.
        AudioManager.Instance.StopAll();

        //播放背景音乐
        var audio = ResLoadMgr.LoadRes<AudioClip>("BGM");
        AudioManager.Instance.Play(audio, false);

    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so ShowUI is requested repeatedly while
        // Escape stays down.
        if (Input.GetKey(KeyCode.Escape))
        {
            Singleton<UIMgr>.Instance.ShowUI<SettingPage>();
        }
    }
}
