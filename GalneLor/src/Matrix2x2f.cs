/*
 * 2×2 matrix stored as two row vectors, m_X (forward) and m_Y (up). The one-vector constructor and
 * SetBasis normalize forward and set up to forward turned a quarter turn, (-y, x). Operator * is
 * the row-by-column product, and SetRotation fills the rows with (cos, sin) and (-sin, cos).
 */
using System;

namespace GalneLor
{
    public class Matrix2x2f
    {
        Vector2Df m_X = new Vector2Df();
        Vector2Df m_Y = new Vector2Df();

        public Matrix2x2f()
        {
            m_X = new Vector2Df();
            m_Y = new Vector2Df();
        }


        public Matrix2x2f(Vector2Df forward, Vector2Df up)
        {
            m_X = new Vector2Df(forward);
            m_Y = new Vector2Df(up);
        }


        public Matrix2x2f(Vector2Df forward)
        {
            m_X = new Vector2Df(forward);
            m_X.Normalize();
            // Example: forward (2, 0) normalizes to (1, 0), giving up (0, 1).
            m_Y = new Vector2Df(-m_X.y, m_X.x);
        }


        public Matrix2x2f( float m11, float m12, float m21, float m22)
        {
            m_X = new Vector2Df(m11, m12);
            m_Y = new Vector2Df(m21, m22);
        }


        /// <summary>
        /// i = 0 selects the first row and any other i the second; j goes to the Vector2Df indexer.
        /// </summary>
        public float this[int i, int j]
        {
            get
            {
                if( i == 0 )
                    return m_X[j];
                else
                    return m_Y[j];
            }

            set 
            {
                if (i == 0)
                    m_X[j] = value;
                else
                    m_Y[j] = value;
            }
        }


        public float m11
        {
            get { return m_X.x; }
        }


        public float m12
        {
            get { return m_X.y; }
        }


        public float m21
        {
            get { return m_Y.x; }
        }


        public float m22
        {
            get { return m_Y.y; }
        }


        public Vector2Df this[int i]
        {
            get
            {
                if (i == 0)
                    return m_X;
                else
                    return m_Y;
            }
        }


        public Vector2Df forward
        {
            get { return m_X; }
        }


        public Vector2Df up
        {
            get { return m_Y; }
        }
        
        
        public void SetBasis(Vector2Df forward, Vector2Df up)
        {
            m_X = new Vector2Df(forward);
            m_Y = new Vector2Df(up);
        }


        public void SetBasis(Vector2Df forward)
        {
            m_X = new Vector2Df(forward);
            m_X.Normalize();
            m_Y = new Vector2Df(-m_X.y, m_X.x);
        }


        public void zero()
        {
            m_X.zero();
            m_Y.zero();
        }


        /// <summary>
        /// Sets the identity matrix.
        /// </summary>
        public void one()
        {
            m_X.x = 1;
            m_Y.y = 1;
            m_X.y = 0;
            m_Y.x = 0;
        }


        /// <summary>
        /// Computes result[i][j] = Σk m1[i][k]·m2[k][j]. The nested initializers assign fields of
        /// the vectors the default constructor already created. Neither operand is changed.
        /// </summary>
        public static Matrix2x2f operator *(Matrix2x2f m1, Matrix2x2f m2)
        {
            Matrix2x2f resM = new Matrix2x2f()
            {
                m_X =
                {
                    x = (m1.m_X.x * m2.m_X.x) + (m1.m_X.y * m2.m_Y.x),
                    y = (m1.m_X.x * m2.m_X.y) + (m1.m_X.y * m2.m_Y.y)
                },

                m_Y =
                {
                    x = (m1.m_Y.x * m2.m_X.x) + (m1.m_Y.y * m2.m_Y.x),
                    y = (m1.m_Y.x * m2.m_X.y) + (m1.m_Y.y * m2.m_Y.y)
                }
            };

            return resM;
        }


        public void Multiply(float f)
        {
            m_X.Multiply(f);
            m_Y.Multiply(f);
        }


        /// <summary>
        /// Angle in radians. Treating vectors as rows multiplied on the left, (1, 0) maps to (cos,
        /// sin). For π/2 the rows become (0, 1) and (-1, 0).
        /// </summary>
        public void SetRotation(float angle)
        {
            float co = (float)Math.Cos(angle);
            float si = (float)Math.Sin(angle);

            /*
            co cos
            si sin
            m n
            u v
                 |m n 0 0|
                 |u v 0 0|
                 |0 0 1 0|
                 |0 0 0 1|
            */
            m_X.x = co;
            m_Y.y = co;
            m_X.y = si;
            m_Y.x = -si;
        }
    }
}
