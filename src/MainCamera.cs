/*
 * Follows the player at the offset it had at Start. Depth snaps each LateUpdate, sideways position
 * eases 10% of the gap per frame, and height stays fixed.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
		Player player;

		Vector3 offset;

		void Start ()
		{
				player = PlayerMgr.Instance.player;

				offset = transform.position - player.transform.position;
		}

		void LateUpdate ()
		{
				var p = player.transform.position + offset;
				var pos = transform.position;

				pos.x = Mathf.Lerp (pos.x, p.x, 0.1f);
				pos.z = p.z;

				this.transform.position = pos;
		}
}
