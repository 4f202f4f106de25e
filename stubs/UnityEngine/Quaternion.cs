// Stand-in for Unity's UnityEngine.Quaternion: kept as plain Euler angles (degrees).
namespace UnityEngine
{
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }
}
