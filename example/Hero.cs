/*
 * Builds the player's own hero. The root, on layer 1, carries the ActionMediator flagged as the
 * player's, HeroControl, and a gravity body. Two children, the animation sprite and the shadow,
 * are stored on the mediator.
 */
using Assets.scripts.control;
using Assets.scripts.mediators;
using UnityEngine;
using static Example.Build;

namespace Example
{
    static partial class Prefabs
    {
        /// <summary>The hero: a 1 x 2 box body on layer 1 with its animation sprite and shadow.</summary>
        static GameObject hero()
        {
            GameObject root = obj("myHeroW");
            root.layer = 1;
            ActionMediator a = root.add<ActionMediator>();
            a.isMy = true;
            a.isBoss = false;
            // Speeds range from 0.1 to 0.3, and the hero starts at the slowest.
            a.minSpeed = 0.1f;
            a.maxSpeed = 0.3f;
            a.nowSpeed = 0.1f;
            root.add<HeroControl>();
            root.add<Rigidbody2D>().gravityScale = 3;
            root.add<BoxCollider2D>().size = new Vector2(1, 2);
            a.w_animation = obj("w_animation", root.transform);
            a.w_animation.add<Animator>();
            a.w_animation.add<SpriteRenderer>();
            a.w_animation.add<Assets.scripts.unitl.JumpWalk>();
            // The shadow sits one unit down, level with the bottom of the 1 x 2 box.
            a.shadow = obj("shadow", root.transform, 0, -1);
            a.shadow.add<SpriteRenderer>();
            return root;
        }
    }
}
