/*
 * A two-state image button: Toggle flips IS_ON, shows ON_SPRITE or OFF_SPRITE, and then calls
 * ToggleAction so subclasses can react.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{
    public Sprite ON_SPRITE;
    public Sprite OFF_SPRITE;
    public bool IS_ON = true;

    protected bool mStateFlag;
    protected Image mImage;
    
    public bool StateFlag
    {
        get{ return mStateFlag; }
        set
        {
            if(mStateFlag != value)
            {
                if(ON_SPRITE)
                {
                    mImage.sprite = value ? ON_SPRITE : OFF_SPRITE;
                }
                mStateFlag = value;
            }
        }
    }
    
    protected virtual void ToggleAction(bool value)
    {
        
    }

    protected virtual void Awake()
    {
        mImage = GetComponent<Image>();
    }
    
    // Use this for initialization
    protected virtual void Start()
    {
        // Setting the opposite value first and then flipping back always produces a change, so the
        // sprite is applied even when the field already matches IS_ON.
        StateFlag = !IS_ON;
        StateFlag = !StateFlag;
    }
    
    public void Toggle()
    {
        IS_ON = !IS_ON;
        StateFlag = IS_ON;
        
        ToggleAction(IS_ON);
    }
}
