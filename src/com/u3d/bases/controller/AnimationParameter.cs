using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// Holds only public fields and has no update logic of its own.
    /// </summary>
    public class AnimationParameter : MonoBehaviour
    {
        /// <summary>
        /// 动画不匹配动画速度警告
        /// </summary>
        public bool IsWarning = false;

        /// <summary>
        /// x速度
        /// </summary>
        public float AnimationXSpeed;
    }
}
