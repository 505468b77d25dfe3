/*
 * Swaps a pooled model at this object's starting position between high, mid and low detail based
 * on camera distance, checked each physics step. Awake stores the position once, and CheckDistance
 * compares the camera distance with bands scaled by TheForestAtmosphere.LODMult. When the camera
 * enters a new band, it returns the current model to the "Nature" pool and spawns the matching
 * prefab.
 */
using UnityEngine;

public class LOD : MonoBehaviour {

	public Transform High;
	public Transform Mid;
	public Transform Low;
	private Transform LodCurrent;
	private float distance;
	bool Lod0;
	bool Lod1;
	bool Lod2;
	bool Lod3;
	bool Exists;
	Vector3 MyLocation;
	void Awake()
	{
		// Cached once, so the distance bands stay at the starting spot even if this object moves
		// later.
		MyLocation = transform.position;
	}
	void FixedUpdate () {
		CheckDistance();
	}

   void CheckDistance()
   {

	  
	   distance = (MyLocation - Camera.main.transform.position).magnitude;
	// If a model should be shown but LodCurrent has become null, this object destroys itself.
	if (Exists && LodCurrent == null)
	   {
		  
		   Destroy(this.gameObject);
	   }

	   if (distance <= 20 * TheForestAtmosphere.LODMult && Lod0 == false)
	   {

		   Lod0 = true;
		   Lod1 = false;
		   Lod2 = false;
		   Lod3 = false;
		   Exists = true;

		   if (LodCurrent != null)
		   {
			   PathologicalGames.PoolManager.Pools["Nature"].Despawn(LodCurrent);
			   LodCurrent = null;
		   }
	   LodCurrent = PathologicalGames.PoolManager.Pools["Nature"].Spawn(High, transform.position, transform.rotation);

	   }

	   // Gaps between bands, such as 20–25 when LODMult is 1, keep the current model in place, so
	   // small camera moves near a border don't cause repeated swaps.
	   if (distance > 25 * TheForestAtmosphere.LODMult && distance <= 60 * TheForestAtmosphere.LODMult && Lod1 == false)
	   {
		   Lod0 = false;
		   Lod1 = true;
		   Lod2 = false;
		   Lod3 = false;
		   Exists = true;
		   if (LodCurrent != null)
		   {
			   PathologicalGames.PoolManager.Pools["Nature"].Despawn(LodCurrent);
			   LodCurrent = null;
		   }
		LodCurrent = PathologicalGames.PoolManager.Pools["Nature"].Spawn(Mid, transform.position, transform.rotation);

	   }
	   if (distance > 65 * TheForestAtmosphere.LODMult && distance < 100 * TheForestAtmosphere.LODMult && Lod2 == false)
	   {
		   Lod0 = false;
		   Lod1 = false;
		   Lod2 = true;
		   Lod3 = false;
		   Exists = true;
		   if (LodCurrent != null)
		   {
			   PathologicalGames.PoolManager.Pools["Nature"].Despawn(LodCurrent);
			   LodCurrent = null;
		   }

		   LodCurrent = PathologicalGames.PoolManager.Pools["Nature"].Spawn(Low, transform.position, transform.rotation);

	   }
	   // Shows nothing past 105 and clears Exists, so the null check above won't destroy this
	   // object.
	   if (distance > 105 * TheForestAtmosphere.LODMult && Lod3 == false)
	   {
		   if (LodCurrent != null)
		   {
			   PathologicalGames.PoolManager.Pools["Nature"].Despawn(LodCurrent);
			   LodCurrent = null;
		   }
		   Lod0 = false;
		   Lod1 = false;
		   Lod2 = false;
		   Lod3 = true;
		   Exists = false;

	   }
   
   }
}
