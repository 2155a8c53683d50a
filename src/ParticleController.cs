using UnityEngine;

/// <summary>
/// A timed effect that removes itself after lifeTime, and if spawnParticle is set, first spawns an
/// enemy and a follow-up particle.
/// </summary>
public class ParticleController : MonoBehaviour
{
    public float lifeTime;
    public bool spawnParticle;
    public EnemyController enemyToSpawn;
    public ParticleController particleToSpawn;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update()
    {
        lifeTime -= Time.deltaTime;
        if(lifeTime <= 0)
        {
            if (spawnParticle == true) //if it is the particle controller that ties to a function that spawns a new enemy, this if statemebt should be true.
            {
                Vector3 ranPos = transform.position; //i know that this doesnt make sense, i hade higher values here erlier, and i havent moved it over yet.
                // Equal to transform.position, so the enemy appears exactly where the particle
                // was.
                Vector3 newPosition = new Vector3(ranPos.x, transform.position.y, transform.position.z); // position for the new enemy, the same as the particles.

                Instantiate(enemyToSpawn, newPosition, Quaternion.identity); //spawn the new enemy
                // The follow-up particle prefab should leave spawnParticle off, or every expiry
                // spawns another enemy.
                Instantiate(particleToSpawn, newPosition, Quaternion.identity);  //spawn particles for the new enemy

            }
            Destroy(gameObject);
        }
	}
}
