/*
 * A gun that fires one bullet per shot, with an aim offset held in m_rotDegree. The TURN_LEFT and
 * TURN_RIGHT buttons change the offset, and it is clamped to ±90 degrees. Each frame Execute asks
 * the shared BulletController whether it may fire, shoots from the owner's local pose plus the
 * offset, and copies the offset into gunRot. Call SetSE before the first shot, because Shot plays
 * m_source.
 */
using UnityEngine;

class DefaultGun
{
    protected float m_rotDegree = 0;

    public float gunRot = 0 ; 

	//弾発射時のSE
	AudioSource m_source;

    public DefaultGun(BulletController bulletController)
    {
        this.m_bulletController = bulletController;
    }

    BulletController m_bulletController;

    public void SetDegree(float degree)
    {
        this.m_rotDegree = degree;
    }

    public IBullet Shot(GameObject parent, Vector3 pos , Quaternion rot)
    {
		//弾発射時のSEを再生
		m_source.Play();
		rot *= Quaternion.Euler(new Vector3(0, m_rotDegree, 0));
        return this.m_bulletController.bulletFactory.Create(parent, pos, rot);
    }

	public void SetSE( AudioSource source ){
		m_source = source;
	}

    public void Execute(GameObject owner, ref InputEvnet e)
    {
        if(this.m_bulletController.IsEnableToShot(ref e))
        {
			Shot(null, owner.transform.localPosition, owner.transform.localRotation);
        }

        if (e.IsDown(BUTTON.TURN_LEFT)) {
            // The offset moves one degree per frame while the button is held, so going from 0 to
            // 90 takes 90 frames.
            m_rotDegree--;
            if(-90 >= m_rotDegree) {
                m_rotDegree = -90;
            }
        }
        if (e.IsDown(BUTTON.TURN_RIGHT)) {
            m_rotDegree++;
            if (90 <= m_rotDegree) {
                m_rotDegree = 90;
            }
        }

        this.gunRot = m_rotDegree;
    }
}
