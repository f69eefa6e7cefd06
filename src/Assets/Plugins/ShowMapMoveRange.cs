/*
 * Editor gizmo that marks the object's position and copies its BoxCollider2D bounds into four
 * integer fields as world coordinates scaled by 1000.
 */
using UnityEngine;
using com.game.utils;
using com.game;
using com.game.manager;

namespace Assets.Plugins
{
    public class ShowMapMoveRange : MonoBehaviour
    {
        public int MinX;
        public int MaxX;
        public int MinY;
        public int MaxY;

        void OnDrawGizmos()
        {
            Gizmos.color = Color.green;

            Gizmos.DrawSphere(this.transform.position, 0.05f);


            Vector3 pos = this.transform.position;

            BoxCollider2D boxCollider = this.gameObject.GetComponent<BoxCollider2D>();
            if (boxCollider != null)
            {
                // Example: x 2, center 0.5 and width 3 give MinX (2 + 0.5 - 1.5) * 1000 = 1000 and
                // MaxX 4000; the int cast truncates toward zero. This runs on every gizmo redraw
                // and overwrites any inspector values.
                MinX = (int)((pos.x + boxCollider.center.x - boxCollider.size.x / 2) * 1000);
                MaxX = (int)((pos.x + boxCollider.center.x + boxCollider.size.x / 2) * 1000);
                MinY = (int)((pos.y + boxCollider.center.y - boxCollider.size.y / 2) * 1000);
                MaxY = (int)((pos.y + boxCollider.center.y + boxCollider.size.y / 2) * 1000);
            }
        }
    }
}
