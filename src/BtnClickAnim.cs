using UnityEngine;
using UnityEngine.UI;

public class BtnClickAnim : MonoBehaviour
{
    public AnimationClip clip = null;

    Animation anim = null;

    Button btn = null;

    // Start is called before the first frame update
    void Start()
    {
        btn = GetComponent<Button>();
        anim = GetComponent<Animation>();
        if (btn != null && anim != null)
        {
            btn.onClick.AddListener(() =>
            {
                //正在播放动画的时候直接就不用播放了 当动画播放的时间很短的时候此方法可用
                if (!anim.isPlaying)
                {
                    anim.clip = clip;

                    anim.Play();
                }
            });
        }
        else
        {
            Debug.Log("组件缺失");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
