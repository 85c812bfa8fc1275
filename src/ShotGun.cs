/*
 * Shotgun counterpart of DefaultGun. It uses the same ±90 degree aim offset, turned by TURN_LEFT
 * and TURN_RIGHT, and the same BulletController gate, but each shot creates five bullets. SetSE
 * must be given a source before the first shot, because Shot plays it.
 */
using UnityEngine;

/// <summary>
/// ショットガン
/// </summary>
class ShotGun   
{
    protected float m_rotDegree = 0;

    public float gunRot = 0;

    //弾発射時のSE
    AudioSource m_source;

    public ShotGun(BulletController bulletController)
    {
        this.m_bulletController = bulletController;
    }

    BulletController m_bulletController;

    public void SetDegree(float degree)
    {
        this.m_rotDegree = degree;
    }

    //弾発射時のSE
    public void SetSE(AudioSource source)
    {
        m_source = source;
    }

    public IBullet Shot(GameObject parent, Vector3 pos, Quaternion rot)
    {
        //弾発射時のSEを再生
        m_source.Play();

        // Fans five bullets 22.5 degrees apart around the aim offset. At an offset of 10 they
        // leave at -35, -12.5, 10, 32.5 and 55 degrees from the owner's facing.
        this.m_bulletController.bulletFactory.Create(parent, pos, rot * Quaternion.Euler(new Vector3(0, m_rotDegree - 45, 0)));
        this.m_bulletController.bulletFactory.Create(parent, pos, rot * Quaternion.Euler(new Vector3(0, m_rotDegree - 22.5f, 0)));
        this.m_bulletController.bulletFactory.Create(parent, pos, rot * Quaternion.Euler(new Vector3(0, m_rotDegree, 0)));
        this.m_bulletController.bulletFactory.Create(parent, pos, rot * Quaternion.Euler(new Vector3(0, m_rotDegree + 22.5f, 0)));
        // Only this last bullet is returned; the caller gets no reference to the other four.
        return this.m_bulletController.bulletFactory.Create(parent, pos, rot * Quaternion.Euler(new Vector3(0, m_rotDegree + 45, 0)));
    }

    public void Execute(GameObject owner, ref InputEvnet e)
    {
        if (this.m_bulletController.IsEnableToShot(ref e))
        {
            Shot(null, owner.transform.localPosition, owner.transform.localRotation);
        }

        if (e.IsDown(BUTTON.TURN_LEFT))
        {
            m_rotDegree--;
            // The clamp makes a held TURN_LEFT settle at -90.
            if (-90 >= m_rotDegree)
            {
                m_rotDegree = -90;
            }
        }
        if (e.IsDown(BUTTON.TURN_RIGHT))
        {
            m_rotDegree++;
            if (90 <= m_rotDegree)
            {
                m_rotDegree = 90;
            }
        }

        this.gunRot = m_rotDegree;
    }
}
