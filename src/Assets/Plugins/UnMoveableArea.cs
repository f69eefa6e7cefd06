/*
 * Defines an axis-aligned rectangle, offset from the object's position, which InitUnMoveableRect
 * turns into an UnMoveRect for point tests and which OnDrawGizmos outlines in the editor.
 */
using UnityEngine;
using com.game.utils;
using com.game;
using com.game.manager;

namespace Assets.Plugins
{
    public class UnMoveRect
    {
        public float MinX;
        public float MaxX;
        public float MinY;
        public float MaxY;

        public bool Contains(Vector2 pos)
        {
            // Edges count as inside: with MinX 0.5 and MaxX 1.5, x = 1.5 is contained.
            return pos.x <= this.MaxX && pos.x >= this.MinX && pos.y <= this.MaxY && pos.y >= this.MinY;
        }
    }
    public class UnMoveableArea : MonoBehaviour
    {
        /// <summary>
        /// 偏离中心点的x
        /// </summary>
        public float CenterX = 1;
        /// <summary>
        /// 偏离中心点的y
        /// </summary>
        public float CenterY = 1;

        /// <summary>
        /// 宽度
        /// </summary>
        public float Width = 1;

        /// <summary>
        /// 高度
        /// </summary>
        public float Height = 1;

        public UnMoveRect UnMoveableRect = null;
        public UnMoveableArea()
        {
        }
        void Start()
        {

        }


        public UnMoveRect InitUnMoveableRect()
        {

            // Each call replaces the rect with a new one built from the current position. The rect
            // is not updated if the object moves later.
            this.UnMoveableRect = new UnMoveRect();
            Vector2 point = this.transform.position;
            point.x = point.x + CenterX;
            point.y = point.y + CenterY;

            // Example: position (0, 0) with the default offsets and sizes of 1 centers the rect at
            // (1, 1), spanning 0.5 to 1.5 on both axes.
            UnMoveableRect.MinX = point.x - Width / 2;
            UnMoveableRect.MaxX = point.x + Width / 2;

            UnMoveableRect.MinY = point.y - Height / 2;
            UnMoveableRect.MaxY = point.y + Height / 2;
            return this.UnMoveableRect;

        }
        void OnDrawGizmos()
        {
            Gizmos.color = Color.green;

            Vector3 pos1 = this.transform.position;

            // pos1 is the lower-left corner. The lines go up, right, down and back, tracing the
            // same rect that InitUnMoveableRect builds.
            pos1.x = pos1.x + CenterX - Width / 2;
            pos1.y = pos1.y + CenterY - Height / 2;


            Vector3 pos2 = pos1;
            pos2.y += Height;

            Vector3 pos3 = pos2;
            pos3.x += Width;

            Vector3 pos4 = pos3;
            pos4.y -= Height;


            Gizmos.DrawLine(pos1, pos2);
            Gizmos.DrawLine(pos2, pos3);
            Gizmos.DrawLine(pos3, pos4);
            Gizmos.DrawLine(pos4, pos1);

        }

    }
}
