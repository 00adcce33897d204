/*
 * Exposes a public OnHit method that does nothing when called.
 */
using UnityEngine;

namespace Assets.FantasyHeroes.Scripts {
	public class AnimationEvents : MonoBehaviour {
		public void OnHit () {
		}
	}
}
