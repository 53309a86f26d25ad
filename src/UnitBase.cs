/*
 * The base of Slime: Awake takes RB2D and ANIMATOR from the object and calls SubAwake, Update
 * calls SubUpdate. LeftFlg mirrors the sprite, not the object, since the wall sensors are its
 * children.
 */
using UnityEngine;

public class UnitBase : MonoBehaviour
{
    protected Rigidbody2D RB2D;
    protected Animator ANIMATOR;

    private SpriteRenderer mSprite;
    private bool mLeftFlg;

    public bool LeftFlg
    {
        get{ return mLeftFlg; }
        set
        {
            mLeftFlg = value;
            mSprite.flipX = value;
        }
    }

    void Awake()
    {
        RB2D = GetComponent<Rigidbody2D>();
        ANIMATOR = GetComponent<Animator>();
        mSprite = GetComponent<SpriteRenderer>();

        SubAwake();
    }

    void Update()
    {
        SubUpdate();
    }

    protected virtual void SubAwake()
    {
    }

    protected virtual void SubUpdate()
    {
    }

    protected void DoMove( float x, float y )
    {
        Vector2 pos = this.transform.localPosition;
        pos.x += x;
        pos.y += y;
        this.transform.localPosition = pos;
    }
}
