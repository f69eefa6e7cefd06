/*
 * Static holders for two scene objects, assigned and read elsewhere.
 */
using UnityEngine;

namespace com.game.module
{
    /// <summary>
    /// 界面树的根节点（uiroot/viewtree）
    /// </summary>
    public class ViewTree
    {
        public static GameObject go;
    }

    public class Viewport
    {
        public static GameObject go;
    }
}
