/*
 * Named grouping and sorting choices, from GroupPackage (0) to ThreeGroupingLevels (3).
 */
namespace lorrifen
{
    public enum GroupOptions
    {
        GroupPackage,
        SortWeight,
        SortDate,
        ThreeGroupingLevels
    }
}
