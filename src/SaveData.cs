/*
 * Serializable container written to the wholesale save file. It holds one WholesaleValueStepsData
 * per wholesale product, plus vector and rotation types kept as plain float fields.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SaveData
{
    public List<WholesaleValueStepsData> wholesaleProductValueDatas = new List<WholesaleValueStepsData>();

    [System.Serializable]
    public class SerializableVector3
    {
        public float x;
        public float y;
        public float z;

        public SerializableVector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// True only when all three components are zero, e.g. (0,0,0); (1,1,1) fails the z == 0
        /// test.
        /// </summary>
        public bool IsZero()
        {
            return x == y && y == z && z == 0;
        }
    }

    [System.Serializable]
    public class SerializableQuaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public SerializableQuaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }
}
