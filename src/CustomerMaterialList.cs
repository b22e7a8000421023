/// <summary>
/// Keys of the materials CustomerMaterials hands out: a normal and an angry look per model, each
/// with an alternate (_2) variant.
/// </summary>
public enum CustomerMaterialList
{
    GUY_NORMAL,
    GUY_NORMAL_2,
    GUY_ANGRY,
    GUY_ANGRY_2,
    GIRL_NORMAL,
    GIRL_NORMAL_2,
    GIRL_ANGRY,
    GIRL_ANGRY_2,
    WEIRDGUY_NORMAL,
    WEIRDGUY_NORMAL_2,
    WEIRDGUY_ANGRY,
    WEIRDGUY_ANGRY_2,
    CAT_NORMAL,
    CAT_NORMAL_2,
    CAT_ANGRY,
    CAT_ANGRY_2
}
