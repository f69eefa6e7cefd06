using UnityEngine;
using com.game.start;

namespace Assets.Plugins
{
    /// <summary>
    /// 动态添加脚本
    /// </summary>
    public class DynamicComponentHelper : MonoBehaviour
    {

        /// <summary>
        /// 反射的方式,添加组件到当前对象中
        /// </summary>
        /// <returns>新增加的组件</returns>
        /// <param name="componentClassFullName">组件的所属类型包名+类名</param>
        public Component AddComponent(string componentClassFullName)
        {

            //Get Type Object
            System.Type type = AppStart.MainAssembly.GetType(componentClassFullName);
            //Add Component by Type
            Component component = gameObject.AddComponent(type);
            // The lookup covers only AppStart.MainAssembly, so the name must be
            // namespace-qualified and defined in that assembly.
            return component;
        }

    }
}
