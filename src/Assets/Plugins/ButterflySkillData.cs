/*
 * On Start, attaches a skill component whose type is looked up in the assembly that AppStart
 * loaded at run time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.start;

namespace Assets.Plugins
{
    public class ButterflySkillData : MonoBehaviour
    {
        public List<Transform> BomTransforms;
        public float CurrentBomIndex;

        void Start()
        {
            // MainAssembly must already be set by AppStart.LoadMain, because it is null until
            // then.
            Type skilltype = AppStart.MainAssembly.GetType("com.game.SkillLogic.ButterflySkill");
            gameObject.AddComponent(skilltype);
        }
    }
}
