using UnityEngine;
using UnityEngine.UI;

public class BtnClickAudio : MonoBehaviour
{
    Button btn = null;
    AudioClip clip = null;
    
    // Start is called before the first frame update
    void Start()
    {
        //加载资源
        clip = ResLoadMgr.LoadRes<AudioClip>("ButtonClick");

        btn = GetComponent<Button>();
        if(btn != null)
        {
            btn.onClick.AddListener(()=> {
                AudioManager.Instance.Play(clip,false);
            });
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
