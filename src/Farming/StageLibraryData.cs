/*
 * ScriptableObject assets that describe, per field type, the ordered stages each culture goes
 * through. StageLibrary holds plain stage lists, and ExtendedStageLibrary pairs each stage with an
 * optional field object. Both share the field type and default texture tile from
 * SimpleStageLibrary, and FieldsController branches on the concrete type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class SimpleStageLibrary : ScriptableObject
    {
        public FieldType fieldType;
        public Vector2 defaultFieldTexturePos;
    }

    [CreateAssetMenu]
    public class StageLibrary : SimpleStageLibrary
    {
        public List<Culture> cultures;
    }


    [System.Serializable]
    public class SimpleCulture
    {
        public Plant plant;
    }

    [System.Serializable]
    public class Culture : SimpleCulture
    {
        public List<Stage.stageType> stages;
    }


    [System.Serializable]
    public class ExtendedCulture : SimpleCulture
    {
        public List<CultureStageData> stages;
    }

    [CreateAssetMenu]
    public class ExtendedStageLibrary : SimpleStageLibrary
    {
        public List<ExtendedCulture> cultures;
    }

    [System.Serializable]
    public class CultureStageData
    {
        public Stage.stageType stage;
        public FieldObject obj;
    }
}
