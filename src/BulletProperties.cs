/*
 * Computes where a shot lands on one or more z planes. It takes the straight aim ray, adds a wind
 * push when wind exceeds the resistance, and adds a quadratic drift once the flight distance
 * passes the valid shooting distance. GetOffRing repeats the drift part for a single plane without
 * randomness, for UI display. The constructor loads the BulletInfo for a type from
 * BulletPropertiesData. GetRandomDir, GetMaxOffset and RotateVector form a random spread path
 * based on that BulletInfo.
 */
using UnityEngine;

public class BulletProperties
{
    /// <summary>
    /// probabilityList holds percentage weights and offsetList holds the matching offset bands.
    /// GetMaxOffset walks both lists together, so they must be the same length.
    /// </summary>
    public struct BulletInfo
    {
        public float[] probabilityList;  //子弹飞散的可能性
        public float[] offsetList;        //子弹散开的范围，单位毫米
        public float windResist;
        public BulletInfo(float windresist)
        {
            this.windResist = windresist;
            // The 60/30/10 weights add up to 100, which gives bands 0-3, 3-6 and 6-9.
            probabilityList = new float[] { 60, 30, 10 };
            offsetList = new float[] { 3, 6, 9 };
        }
    }

    public enum BulletType
    {
        Submachine,
    }

    /// <summary> 重力加速度大小 </summary>
    public const float GravityAcc = 9.8f;

    private BulletInfo curBulletInfo;

    public BulletProperties(BulletType type)
    {
        GetBulletInfo(type);
    }

    private void GetBulletInfo(BulletType type)
    {
        BulletPropertiesData data = new BulletPropertiesData();
        curBulletInfo = data.GetBulletInfo(type);
        data = null;
    }

    #region 射击逻辑
    /// <summary>
    /// 获取子弹弹着点
    /// </summary>
    /// <param name="startPos">起始位置</param>
    /// <param name="dir">方向</param>
    /// <param name="windValue">风压</param>
    /// <param name="windDir">风向</param>
    /// <param name="antiWind">抗风等级</param>
    /// <param name="zPlane">子弹预达平面</param>
    public Vector3[] GetHitPos(Vector3 startPos, Vector3 dir, float windValue, Vector3 windDir, float antiWind, float[] zPlane, float validShootDis, float overShootDisOff)
    {
        Vector3[] hitPos = new Vector3[zPlane.Length];
        // This is the drift divisor. For example, overShootDisOff 100 gives 80.
        float off = overShootDisOff * 0.3f + 50f;
        windDir = windDir.normalized;
        for (int i = 0; i < zPlane.Length; ++i)
        {
            // The ray is stepped to the plane by the factor (zPlane - startPos.z) / dir.z. A dir.z
            // of 0 makes x and y infinite or NaN.
            float x = dir.x / dir.z * (zPlane[i] - startPos.z) + startPos.x;
            float y = dir.y / dir.z * (zPlane[i] - startPos.z) + startPos.y;
            var Pos = new Vector3(x, y, zPlane[i]);
            // The distance is taken from the unpushed point, so the wind push does not change
            // whether the drift applies.
            float dis = Vector3.Distance(startPos, Pos);           

            // Wind acts only above the resistance. For example, wind 5 against anti 3 moves the
            // point 0.052 units along windDir.
            if (windValue > antiWind)
            {
                Pos += (windDir * 0.026f * (windValue - antiWind));
            }
            hitPos[i] = Pos;
            //计算步枪弹着点远弹着点
            if (dis > validShootDis)
            {
                // The drift grows with the square of the excess distance. For example, dis 600,
                // valid 500 and off 80 give t = 1.25 and a shift of 1.5625 units along windDir.
                float t = (dis - validShootDis) / off; //武器的配置 决定了精度模型
                hitPos[i] += windDir * t * t;
            }
            hitPos[i] = NetHelper.FormatVector3(hitPos[i]);
        }
        return hitPos;
    }

    //计算超界偏移量ui显示数据 注意不能使用random随机数计算
    public float GetOffRing(Vector3 startPos, Vector3 dir, float windValue, Vector3 windDir, float antiWind, float zPlane, float validShootDis, float overShootDisOff)
    {
        // This uses the same projection and drift as GetHitPos, but adds no wind push and divides
        // by 0.026, the wind factor. With t = 1.25 it returns about 60.1.
        float offZ = 0;
        float off = overShootDisOff * 0.3f + 50f;
        float x = dir.x / dir.z * (zPlane - startPos.z) + startPos.x;
        float y = dir.y / dir.z * (zPlane - startPos.z) + startPos.y;
        var Pos = new Vector3(x, y, zPlane);
        float distance = Vector3.Distance(startPos, Pos);
        //计算步枪弹着点远弹着点
        if (distance > validShootDis)
        {
            float t = (distance - validShootDis) / off;
            offZ += t * t / 0.026f;
        }
        return offZ;
    }
    #endregion
    private Vector3 GetRandomDir(Vector3 oriDir)
    {
        oriDir = oriDir.normalized;
        Vector2 maxOffset = GetMaxOffset();
        // The band is picked by GetMaxOffset and a point inside it is chosen with a 0 to 0.999
        // fraction, scaled by 1/10000. For example, band 3 to 6 with roll 500 gives 0.00045.
        float off = (maxOffset.y - maxOffset.x) / 10000f * UnityEngine.Random.Range(0, 1000) / 1000f + maxOffset.x / 10000f;
        // This side vector has a dot product of zero with oriDir, because its terms cancel. The
        // offset therefore leans the direction sideways.
        Vector3 others = new Vector3(-oriDir.y - oriDir.z, oriDir.x, oriDir.x).normalized;
        // The int form of Random.Range gives -180 to 179. RotateVector hands this value straight
        // to Mathf.Sin and Mathf.Cos, which read it as radians.
        int angle = UnityEngine.Random.Range(-180, 180);
        Vector3 dir = oriDir + others * off;
        return RotateVector(dir, oriDir, angle).normalized;
    }

    /// <summary>
    /// Builds the axis-angle rotation matrix column by column and applies it with MultiplyVector,
    /// so the translation column plays no part. The axis is expected to be unit length.
    /// </summary>
    public static Vector3 RotateVector(Vector3 vec, Vector3 axis, float angle)
    {
        float s = Mathf.Sin(angle);
        float c = Mathf.Cos(angle);
        float axisx = axis.x;
        float axisy = axis.y;
        float axisz = axis.z;
        Vector3 line0 = new Vector3(axisx * axisx * (1.0f - c) + c, axisx * axisy * (1 - c) + axisz * s, axisx * axisz * (1 - c) - axisy * s);
        Vector3 line1 = new Vector3(axisx * axisy * (1.0f - c) - axisz * s, axisy * axisy * (1 - c) + c, axisy * axisz * (1 - c) + axisx * s);
        Vector3 line2 = new Vector3(axisx * axisz * (1.0f - c) + axisy * s, axisy * axisz * (1 - c) - axisx * s, axisz * axisz * (1 - c) + c);
        Matrix4x4 matrix;
        matrix = new Matrix4x4();
        matrix.SetColumn(0, line0);
        matrix.SetColumn(1, line1);
        matrix.SetColumn(2, line2);
        matrix.SetColumn(3, Vector3.zero);
        return matrix.MultiplyVector(vec);
    }

    private Vector2 GetMaxOffset()
    {
        // The int form of Random.Range gives a roll of 0 to 99. The loop subtracts weights until
        // the roll falls inside one. For example, 75 becomes 15 against 30, which is band 3 to 6,
        // and 95 becomes 5 against 10, which is band 6 to 9. If the weights add up to less than
        // the roll, the result is (0, 0).
        float randomResult = UnityEngine.Random.Range(0, 100);
        int index = 0;
        float minOffset = 0;
        float maxOffset = 0;
        while (index < curBulletInfo.probabilityList.Length)
        {
            if (randomResult < curBulletInfo.probabilityList[index])
            {
                if (index > 0)
                {
                    minOffset = curBulletInfo.offsetList[index - 1];
                }
                maxOffset = curBulletInfo.offsetList[index];
                break;
            }
            randomResult -= curBulletInfo.probabilityList[index];
            index++;
        }

        return new Vector2(minOffset, maxOffset);
    }
}
