/*
 * Kinds of parameter definition: custom, type, instance, CaregoryParam and shared.
 */
namespace SolneRio.DataManager
{
    public enum ParamDefinitionType
    {
        CustomParam,
        TypeParam,
        InstanceParam,
        CaregoryParam,
        ShareParam
    }
}
