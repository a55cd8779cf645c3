/*
 * If aimsAtEnemy is set, turns the object, yaw only, toward a point 4 units past the hero along
 * world z, and fires copies of a projectile prefab from its own position and facing.
 */
using UnityEngine;


public class RunnerEnemyRanged : MonoBehaviour
{
	public bool aimsAtEnemy;
	public GameObject ShootsProjectile;
	public float shootCooldown = 10;
	private float shootCooldownCount;
	public int shootReload = 3;
	private int shootCount;
	
	void Update()
	{
		if (aimsAtEnemy)
		{
			Vector3 lookToPoint = new Vector3(RunnerHero.current.transform.position.x ,RunnerHero.current.transform.position.y, RunnerHero.current.transform.position.z + 4);
			transform.LookAt(lookToPoint);
			transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y,0);
		}
		if (ShootsProjectile != null)
		{
			if (shootCooldownCount <= 0)
			{
				GameObject projectile = GameObject.Instantiate(ShootsProjectile);
				projectile.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				projectile.transform.rotation = transform.rotation;

				shootCount++;
				// Every shootReload-th shot (the 3rd and 6th with the default 3) sets a cooldown
				// of 60, which lasts 3 seconds at the drain rate below.
				if (shootCount % shootReload == 0)
				{
					shootCooldownCount = 60;
				}
				else
				{
					shootCooldownCount = shootCooldown;
				}
			}
			else
			{
				// Drains 20 per second, so the default shootCooldown of 10 lasts half a second
				// between shots.
				shootCooldownCount -= (20 * Time.deltaTime);
			}
		}
	}
}
