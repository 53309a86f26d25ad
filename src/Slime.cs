/*
 * The player character, stepped each frame by SubUpdate and steered by DoWalk, DoJump and
 * DoJumpStop. GroundChecker calls DoLanding or DoSpringJump, ClingChecker reports wall contact on
 * the faced side, and hazard triggers call DoDeath. mJumpFlg means airborne, and mClingJumpPower
 * is a decaying sideways push after a wall jump. DoDeath bursts SCRAPS and deactivates the slime;
 * InitData(true) revives it.
 */
using UnityEngine;

public class Slime : UnitBase
{
    public float JUMP_POWER = 550;

    public ClingChecker CLING_CHECKER;
    public CeilingChecker CEILING_CHECKER;
    
    public float MOVE_SPEED = 3.0f;

    public SlimeScraps SCRAPS;

    static readonly float SPRING_JUMP_POWER = 740f;


    bool mClingFlg;
    bool mSpringJumpFlg;
    bool mJumpFlg;
    int mJumpMissCount;
    /// <summary>
    /// Counts falling frames while not jumping; more than 5 switch a walk off a ledge into the jump
    /// state.
    /// </summary>
    int mFallCount;
    /// <summary>
    /// The sideways push after a wall jump, where positive means rightward. It decays to zero and
    /// is cleared on landing.
    /// </summary>
    float mClingJumpPower;


    protected override void SubAwake()
    {
        base.SubAwake();

        InitData( false );
    }

    // Update is called once per frame
    protected override void SubUpdate()
    {
        base.SubUpdate();
        // Snaps near-zero vertical speed to exactly 0, so the == 0 test below treats resting as
        // still.
        if( Mathf.Abs( RB2D.velocity.y ) < 0.000001f )
        {
            Vector2 vec = RB2D.velocity;
            vec.y = 0;
            RB2D.velocity = vec;
        }

        if( mClingFlg )
        {
            if( !CLING_CHECKER.IsCling( LeftFlg ) )
            {
                SetClingFlg( false );
            }
        }

        if( mJumpFlg )
        {
            // Clinging slows the slide: falling speed keeps 30% per frame and rising speed keeps
            // 98%.
            if( mClingFlg )
            {
                Vector2 vec = RB2D.velocity;
                if( vec.y < 0 )
                {
                    vec.y *= 0.3f;
                }
                else
                {
                    vec.y *= 0.98f;
                }
                RB2D.velocity = vec;
            }

            if( mClingJumpPower != 0 )
            {
                // Scaled to a 60 fps frame. Decaying by 0.2 per second, the 0.12 push from a wall
                // jump fades out in 0.6 s.
                DoMove(mClingJumpPower * Time.deltaTime * 60.0f, 0);

                float plus = 0.2f * Time.deltaTime;
                if( mClingJumpPower > 0 )
                {
                    mClingJumpPower -= plus;
                    if( mClingJumpPower <= 0 )
                    {
                        mClingJumpPower = 0;
                    }
                }
                else
                {
                    mClingJumpPower += plus;
                    if( mClingJumpPower >= 0 )
                    {
                        mClingJumpPower = 0;
                    }
                }

            }

            // A landing is also inferred after more than 5 airborne frames with no vertical speed;
            // DoLanding still refuses while rising.
            if( RB2D.velocity.y == 0 )
            {
                ++mJumpMissCount;

                if( mJumpMissCount > 5 )
                {
                    DoLanding();
                }
            }
            ANIMATOR.SetFloat( "MoveY", RB2D.velocity.y );
        }
        else
        {
            // After more than 5 falling frames in a row the slime counts as airborne, so a ground
            // jump is refused but a wall jump still works.
            if( RB2D.velocity.y < 0 )
            {
                ++mFallCount;
                if( mFallCount > 5 )
                {
                    mJumpFlg = true;
                    mJumpMissCount = 0;
                    ANIMATOR.SetBool( "Jump", mJumpFlg );
                }
            }
            else
            {
                mFallCount = 0;
            }
        }

        if( transform.position.y < -5.0f )
        {
            DoDeath();
        }
    }

    void OnTriggerEnter2D( Collider2D collision )
    {
        if( collision.transform.gameObject.tag == "DAMAGE" || collision.transform.gameObject.tag == "DEATH_BALL" )
        {
            DoDeath();
        }
    }

    public bool IsLive()
    {
        return gameObject.activeInHierarchy;
    }

    public bool IsJumping()
    {
        return mJumpFlg;
    }


    /// <summary>
    /// With live false the slime is hidden, as SubAwake does at startup; with true it is shown with
    /// the revival sound and animation. Velocity, cling, jump and spring state are cleared either
    /// way.
    /// </summary>
    public void InitData( bool live )
    {
        gameObject.SetActive( live );

        RB2D.velocity = Vector2.zero;
        CLING_CHECKER.ResetCling();

        SetClingFlg( false );
        mJumpFlg = false;
        mSpringJumpFlg = false;
        mClingJumpPower = 0;
        mFallCount = 0;

        if( live )
        {
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_REVIVAL );
            ANIMATOR.SetTrigger( "Revival" );
        }
    }

	public void DoWalk( int dir )
    {
        if( !IsLive() ){ return; }

        if( dir == 0 )
        {
            if( mClingFlg )
            {
                SetClingFlg( false );
            }

            ANIMATOR.SetBool( "Walk", false );
            return;
        }

        ANIMATOR.SetBool( "Walk", true );

        LeftFlg = ( dir < 0 );

        // Pressing toward a wall that the faced-side sensor touches makes the slime cling instead
        // of moving.
        SetClingFlg( CLING_CHECKER.IsCling( LeftFlg ) );

        if( mClingFlg )
        {
            return;
        }
        else
        {
            if( mClingJumpPower == 0 )
            {
                float move = MOVE_SPEED * Time.deltaTime;
                DoMove(move * (LeftFlg ? -1 : 1), 0);
                return;
            }
            else
            {
                // During a wall-jump push, only walking against the push moves the slime. A push
                // of +0.12 lets left input through and ignores right input, so the two never
                // stack.
                if( mClingJumpPower > 0 )
                {
                    if( LeftFlg )
                    {
                        float move = MOVE_SPEED * Time.deltaTime;
                        DoMove(move * (LeftFlg ? -1 : 1), 0);
                        return;
                    }
                }
                else
                {
                    if( !LeftFlg )
                    {
                        float move = MOVE_SPEED * Time.deltaTime;
                        DoMove(move * (LeftFlg ? -1 : 1), 0);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// On the ground it jumps with JUMP_POWER. In the air it works only while clinging, giving half
    /// the force plus a push away from the wall.
    /// </summary>
    public void DoJump()
    {
        if( !IsLive() ){ return; }

        if( !mJumpFlg )
        {
            if( !CEILING_CHECKER.IsCling() )
            {
                mSpringJumpFlg = false;
                mJumpFlg = true;
                mJumpMissCount = 0;
                ANIMATOR.SetBool( "Jump", mJumpFlg );

                RB2D.velocity = Vector2.zero;
                RB2D.AddForce( Vector2.up * JUMP_POWER );

                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_JUMP );
            }
        }
        else
        {
            if( mClingFlg ) 
            {
                mSpringJumpFlg = false;
                mJumpFlg = true;
                mJumpMissCount = 0;
                ANIMATOR.SetBool( "Jump", mJumpFlg );

                RB2D.velocity = Vector2.zero;
                RB2D.AddForce( Vector2.up * JUMP_POWER * 0.5f );

                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_JUMP );
        
                // Facing a left wall gives +0.12, pushing right; facing right gives -0.12.
                mClingJumpPower = 0.12f * ( LeftFlg ? 1 : -1 );
            }
        }
    }

    /// <summary>
    /// Releasing jump cuts upward speed to zero for a short hop. Spring bounces are exempt and keep
    /// their full height.
    /// </summary>
    public void DoJumpStop()
    {
        if( !IsLive() ){ return; }

        if( mSpringJumpFlg ) return;

        Vector2 vec = RB2D.velocity;

        if( vec.y > 0 )
        {
            vec.y = 0;
            RB2D.velocity = vec;
        }
    }

    public void DoSpringJump()
    {
        if( !IsLive() ){ return; }

        // Only a fall faster than 1 unit per second bounces; touching a spring while rising or
        // resting does nothing.
        if( RB2D.velocity.y < -1.0f )
        {
            mSpringJumpFlg = true;
            mJumpFlg = true;
            mJumpMissCount = 0;
            ANIMATOR.SetBool( "Jump", mJumpFlg );

            RB2D.velocity = Vector2.zero;
            RB2D.AddForce( Vector2.up * SPRING_JUMP_POWER );
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_SPRING );
        }
    }

    public void DoLanding()
    {
        if( !IsLive() ){ return; }

        // Ground contact while rising only cancels the wall-jump push; the jump state stays.
        if( RB2D.velocity.y > 0 )
        {
            mClingJumpPower = 0;
            return;
        }

        mClingJumpPower = 0;

        mFallCount = 0;
        mSpringJumpFlg = false;
        mJumpFlg = false;
        ANIMATOR.SetBool( "Jump", mJumpFlg );
    }

    public void DoDeath()
    {
        if( !IsLive() ){ return; }

        // The local position is copied, so SCRAPS and the slime must share a parent for the burst
        // to start where the slime was.
        SCRAPS.transform.localPosition = transform.localPosition;
        SCRAPS.DoBurst();

        // Once inactive, IsLive is false, so input and sensor calls are ignored until
        // InitData(true).
        gameObject.SetActive( false );

        AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_DEATH );
    }

    void SetClingFlg(bool flg)
    {
        if( mClingFlg != flg )
        {
            mClingFlg = flg;
            ANIMATOR.SetBool( "Cling", flg );
        }
    }
}
