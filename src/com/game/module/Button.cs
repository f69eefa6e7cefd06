/*
 * Forwards NGUI's OnClick message to the onClick delegate with its own GameObject; ignored when
 * unset.
 */
using UnityEngine;

namespace com.game.module
{
    /// <summary>
    /// 按钮：点击（NGUI的OnClick消息）时调用onClick
    /// </summary>
    public class Button : MonoBehaviour
    {
        public delegate void VoidDelegate(GameObject go);

        public VoidDelegate onClick;

        private void OnClick()
        {
            if (onClick != null)
            {
                onClick(gameObject);
            }
        }
    }
}
