// Stand-in for the game's main code, which can't be had here. AppStart.LoadMain loads this assembly
// from the code bundle Code/Assembly-CSharp.assetbundle and adds com.game.Main and GameJoySDK;
// DynamicComponentHelper and ButterflySkillData add com.game.SkillLogic.ButterflySkill from it.
using UnityEngine;

namespace com.game
{
    public class Main : MonoBehaviour
    {
        private void Start()
        {
            Debug.Log("com.game.Main started");
        }
    }
}

namespace com.game.SkillLogic
{
    public class ButterflySkill : MonoBehaviour
    {
        private void Start()
        {
            Debug.Log("com.game.SkillLogic.ButterflySkill started on " + gameObject.name);
        }
    }
}

public class GameJoySDK : MonoBehaviour
{
    private void Start()
    {
        Debug.Log("GameJoySDK started");
    }
}
