// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): Matrix, with the members the game uses.
// XNA's conventions (row vectors, v * M, right-handed) are System.Numerics.Matrix4x4's, so the
// work is handed on to it.
using N = System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public Matrix(float m11, float m12, float m13, float m14,
                      float m21, float m22, float m23, float m24,
                      float m31, float m32, float m33, float m34,
                      float m41, float m42, float m43, float m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            M41 = m41; M42 = m42; M43 = m43; M44 = m44;
        }

        public static Matrix Identity
        {
            get { return From(N.Matrix4x4.Identity); }
        }

        public Vector3 Translation
        {
            get { return new Vector3(M41, M42, M43); }
            set { M41 = value.X; M42 = value.Y; M43 = value.Z; }
        }

        public static Matrix operator *(Matrix matrix1, Matrix matrix2)
        {
            return From(matrix1.ToNumerics() * matrix2.ToNumerics());
        }

        /// <summary>Safe when result is one of the inputs: both are read before it is written.</summary>
        public static void Multiply(ref Matrix matrix1, ref Matrix matrix2, out Matrix result)
        {
            result = matrix1 * matrix2;
        }

        public static Matrix CreateScale(float scale)
        {
            return From(N.Matrix4x4.CreateScale(scale));
        }

        public static Matrix CreateScale(float xScale, float yScale, float zScale)
        {
            return From(N.Matrix4x4.CreateScale(xScale, yScale, zScale));
        }

        public static Matrix CreateTranslation(Vector3 position)
        {
            return From(N.Matrix4x4.CreateTranslation(position.ToNumerics()));
        }

        public static Matrix CreateTranslation(float xPosition, float yPosition, float zPosition)
        {
            return From(N.Matrix4x4.CreateTranslation(xPosition, yPosition, zPosition));
        }

        public static void CreateTranslation(float xPosition, float yPosition, float zPosition, out Matrix result)
        {
            result = CreateTranslation(xPosition, yPosition, zPosition);
        }

        public static Matrix CreateRotationX(float radians)
        {
            return From(N.Matrix4x4.CreateRotationX(radians));
        }

        public static Matrix CreateRotationY(float radians)
        {
            return From(N.Matrix4x4.CreateRotationY(radians));
        }

        public static Matrix CreateRotationZ(float radians)
        {
            return From(N.Matrix4x4.CreateRotationZ(radians));
        }

        public static Matrix CreateFromYawPitchRoll(float yaw, float pitch, float roll)
        {
            return From(N.Matrix4x4.CreateFromYawPitchRoll(yaw, pitch, roll));
        }

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            return From(N.Matrix4x4.CreateLookAt(cameraPosition.ToNumerics(), cameraTarget.ToNumerics(), cameraUpVector.ToNumerics()));
        }

        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
        {
            return From(N.Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlaneDistance, farPlaneDistance));
        }

        /// <summary>
        /// When the object sits on the camera, XNA faces it along -cameraForwardVector, or along
        /// Vector3.Forward (0,0,-1) when no forward vector is given. Numerics negates the vector it
        /// is handed, so null hands it (0,0,1).
        /// </summary>
        public static Matrix CreateBillboard(Vector3 objectPosition, Vector3 cameraPosition, Vector3 cameraUpVector, Vector3? cameraForwardVector)
        {
            N.Vector3 forward = cameraForwardVector.HasValue ? cameraForwardVector.Value.ToNumerics() : N.Vector3.UnitZ;
            return From(N.Matrix4x4.CreateBillboard(objectPosition.ToNumerics(), cameraPosition.ToNumerics(), cameraUpVector.ToNumerics(), forward));
        }

        public static void CreateBillboard(ref Vector3 objectPosition, ref Vector3 cameraPosition, ref Vector3 cameraUpVector, Vector3? cameraForwardVector, out Matrix result)
        {
            result = CreateBillboard(objectPosition, cameraPosition, cameraUpVector, cameraForwardVector);
        }

        internal N.Matrix4x4 ToNumerics()
        {
            return new N.Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
        }

        internal static Matrix From(N.Matrix4x4 m)
        {
            return new Matrix(m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24, m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44);
        }
    }
}
