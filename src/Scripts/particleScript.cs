/*
 * Moves a projectile along its forward axis, warns enemies ahead of it every half second, and
 * damages an Enemy-tagged object it touches before destroying itself. Update moves it and removes
 * it after destroyDist from its spawn point. NotifyEnemies linecasts 40 units ahead on the Enemies
 * layer and calls SeeParticle so those enemies can raise a block.
 */
using System;

using UnityEngine;

[System.Serializable]
public class particleScript : MonoBehaviour
{
	public float speed ;
	public float destroyDist ;
	public GameObject deathParticle;
	public bool facingRight = false;
	public bool destroyOnHit ;
	public float damage ;
	public bool oneShot ;
	public float damageRadius ;
	/// <summary>
	/// Seconds until the next warning; starting at 0 sends the first warning on the first frame.
	/// </summary>
	public float enemyNoticeTime = 0f;
	Vector3 startPos ;
	
	public particleScript()
	{
		this.speed = 8f;
		this.destroyDist = 30f;
		this.destroyOnHit = true;
		this.damage = 10f;
		this.damageRadius = 6f;
	}
			
	public virtual void Start()
	{
		startPos = this.transform.position;
	}
	
	public virtual void Update()
	{
		this.transform.position = this.transform.position + (this.transform.forward * (speed * Time.deltaTime));
		// Measured from the spawn point captured in Start; 30 units at speed 8 takes 3.75 seconds.
		if (Vector3.Distance(startPos, this.transform.position) >= destroyDist)
		{
			DestroyThis();
		}
		if (enemyNoticeTime <= 0)
		{
			NotifyEnemies();
		}
		else
		{
			enemyNoticeTime -= Time.deltaTime;
		}
	}
	
	public virtual void NotifyEnemies()
	{
		enemyNoticeTime = 0.5f;
		var beamStart = this.transform.position;
		var beamEnd = this.transform.position + (this.transform.forward * 40f);
		Debug.DrawLine(beamStart, beamEnd, Color.yellow, 40f);
		RaycastHit2D[] enemiesHit = Physics2D.LinecastAll(beamStart, beamEnd, (1 << (LayerMask.NameToLayer("Enemies"))));
		for( int i = 0; i < enemiesHit.Length; i++ ) {
			var hit = enemiesHit[i];
			((enemyScript)hit.collider.gameObject.GetComponent(typeof(enemyScript))).SeeParticle(this.gameObject);
		}
	}
	
	public virtual void DestroyThis()
	{
		if (deathParticle != null)
		{
			Instantiate(deathParticle, this.transform.position, Quaternion.identity);
		}
		Destroy(this.gameObject);
	}
	
	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		// The tagged object must carry enemyScript, and GotHit halves the damage if that enemy is
		// blocking.
		if (other.gameObject.tag == "Enemy")
		{
			((enemyScript)other.gameObject.GetComponent(typeof(enemyScript))).GotHit(damage);
			DestroyThis();
		}
	}
}
