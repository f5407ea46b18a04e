/*
 * Holds a mutable pair of float coordinates that are read and written only through separate getter
 * and setter methods.
 */
namespace Geometry
{
    class Point2D
    {
        private float x;
        private float y;

        /// <summary>
        /// Leaves both coordinates at the float default of zero.
        /// </summary>
        public Point2D()
        {

        }

        public Point2D(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float GetX()
        {
            return this.x;
        }

        public void SetX(float value)
        {
            this.x = value;
        }

        public float GetY()
        {
            return this.y;
        }

        public void SetY(float value)
        {
            this.y = value;
        }
    }
}
