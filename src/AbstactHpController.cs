/*
 * Tracks hit points for a physics object and lowers them on collisions by relative impact speed
 * divided by Armor, scaled by this body's share of the two masses when both have a Rigidbody. Hits
 * of 5 or less are ignored. When hit points fall below zero they are clamped to 0 and subclasses
 * get ObjectDead, while HpChanged reports every damaging hit.
 */
using UnityEngine;

public abstract class AbstactHpController : MonoBehaviour
{
	public bool Log;
	
    private float maxHp = 100;
    public float MaxHp
    {
        get
        {
            return maxHp;
        }
    }

    private float hp = 100;
    public float Hp
    {
        get
        {
            return hp;
        }
    }

    public float Armor = 1;

	void Awake(){
		hp = maxHp;
	}
	
    protected virtual void HpChanged(float oldHp, float newHp){
    }

    protected abstract void ObjectDead();

	void OnCollisionEnter(Collision collision){
		float oldHp = this.hp;
		float hpDelta = collision.relativeVelocity.magnitude / this.Armor;
		var otherRigidBody = Utils.FirstAncestorOfType<Rigidbody> (collision.gameObject);
		var myRigidBody = Utils.FirstAncestorOfType<Rigidbody> (gameObject);
		if (otherRigidBody != null && myRigidBody != null) {
			// The lighter body takes more damage: speed 20, Armor 1, own mass 1000, other 3000
			// gives 20*1000/4000 = 5, which is not above 5, so no damage.
			hpDelta = hpDelta * myRigidBody.mass / (myRigidBody.mass + otherRigidBody.mass);
		}

		if (hpDelta > 5) {
			this.hp -= hpDelta;
			
			this.HpChanged(oldHp, this.hp);
		}
		
		if (Log) {
			Debug.Log ("HP was =" + oldHp + " now hp = " + hp);
		}
		
		if (this.hp < 0) {
			this.hp = 0;
			ObjectDead ();
		}
	}
}
