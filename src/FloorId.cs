/*
 * Floor prefab names and their Resources paths. The first letter is the side a floor is entered
 * on: L0001 to L0103 from the LEFT, R0001 to R0096 from the RIGHT; L0000 and R0000 are the
 * training's blank floors.
 */
public static class FloorId
{
    private const string FLOOR_PREFAB_FOLDER = "Floors/";

    private const int LEFT_FLOOR_NUM = 103;
    private const int RIGHT_FLOOR_NUM = 96;

    public static string GetFloorPrefabPath(string id)
    {
        return FLOOR_PREFAB_FOLDER + id;
    }

    public static string FloorPrefabPath2Name(string path)
    {
        return path.Substring(path.LastIndexOf('/') + 1);
    }

    /// <summary>
    /// そのサイドから入るフロアをランダムで(BOTHならどちらでも)
    /// </summary>
    public static string GetRandomFloorPrefabName(GateSide side)
    {
        bool left = (side == GateSide.LEFT);
        if (side == GateSide.BOTH)
        {
            left = (RandomManager.Instance.GetIntRand(0, 2) == 0);
        }
        int no = RandomManager.Instance.GetIntRand(1, (left ? LEFT_FLOOR_NUM : RIGHT_FLOOR_NUM) + 1);
        return GetFloorPrefabPath((left ? "L" : "R") + no.ToString("0000"));
    }
}
