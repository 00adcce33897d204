// Stand-in for the character-rig asset's Character: the two parts the boss scripts reach through it.
using UnityEngine;

namespace Assets.FantasyHeroes.Scripts
{
    public class Character : MonoBehaviour
    {
        public Animator Animator;
        public SpriteRenderer BodyPelvisRenderer;
    }
}
