/*
 * Breaks apart a player that collides with this box. On contact from layers 22–27 it finds the
 * player's root object and removes its Player and PlayerAI components. It then strips joints and
 * colliders from the root's children and grandchildren and pushes each part with spreadDirection
 * times spreadStrength.
 */
using UnityEngine;

public class BehindGoalBox : MonoBehaviour
{
	public float spreadStrength = 100000.0f;
	public Vector2 spreadDirection;
	private int[] playerLayers_;

	
	// Use this for initialization
	void Start ()
	{
		playerLayers_ = new int[6];
		playerLayers_[0] = 22;
		playerLayers_[1] = 23;
		playerLayers_[2] = 24;
		playerLayers_[3] = 25;
		playerLayers_[4] = 26;
		playerLayers_[5] = 27;
	}


	void OnCollisionEnter2D(Collision2D col)
	{
		bool isPlayerLayer = false;
		for(int i=0; i<playerLayers_.Length; ++i)
		{
			if(playerLayers_[i] == col.gameObject.layer)
			{
				isPlayerLayer = true;
				break;
			}
		}

		if(isPlayerLayer)
		{
			// The hit collider must sit under a parent; the loop climbs to the root, where reading
			// the missing parent throws, the empty catch absorbs that, and finally works on the
			// root.
			GameObject obj = col.gameObject.transform.parent.gameObject;
			try
			{
				while(true == (bool)(obj.transform.parent.gameObject))
				{
					obj = obj.transform.parent.gameObject;
				}
			}
			catch{}
			finally
			{
				Destroy(obj.GetComponent<Player>());
				if(true == (bool)(obj.GetComponent<PlayerAI>()))
				{
					Destroy(obj.GetComponent<PlayerAI>());
				}
				
				foreach(Transform trans in obj.transform)
				{
					GameObject g = trans.gameObject;
					
					Joint2D[] js = g.GetComponents<Joint2D>();
					for(int i=0; js.Length>i; ++i)
					{
						Destroy(js[i]);
					}
					// Children lose only BoxCollider2D components and grandchildren only
					// CircleCollider2D components; other collider kinds stay.
					Collider2D[] cols = g.GetComponents<BoxCollider2D>();
					for(int i=0; cols.Length>i; ++i)
					{
						Destroy(cols[i]);
					}
					
					if(true == (bool)(g.rigidbody2D))
					{
						g.rigidbody2D.AddForce(spreadDirection*spreadStrength);
					}
					
					foreach(Transform trans2 in trans.transform)
					{
						GameObject g2 = trans2.gameObject;
						
						Joint2D[] js2 = g2.GetComponents<Joint2D>();
						for(int i=0; js2.Length>i; ++i)
						{
							Destroy(js2[i]);
						}
						Collider2D[] cols2 = g2.GetComponents<CircleCollider2D>();
						for(int i=0; cols2.Length>i; ++i)
						{
							Destroy(cols2[i]);
						}
						
						if(true == (bool)(g2.rigidbody2D))
						{
							g2.rigidbody2D.AddForce(spreadDirection*spreadStrength);
						}
					}
				}
			}
		}
	}
}
