/*
 * Keeps a combination's member loads as a JSON string, with a list property that deserializes that
 * string on every read and reserializes it on every write, so the string holds the only state.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;

namespace Sylavex.EngineeringService.LoadDesignSLs;

public class LoadCombination
{
    public bool CombinationType { get; set; }
    public string? CombinationName { get; set; }
    public string CombinationLoadStr { get; set; } = null!;
    [NotMapped]
    public List<CombinationLoad> CombinationLoadList
    {
        // Each read builds a new list, so edits to the returned list are lost unless it is
        // assigned back.
        get
        {
            // A null string yields a null list rather than an empty one.
            if (CombinationLoadStr == null) return null!;
            return JsonSerializer.Deserialize<List<CombinationLoad>>(CombinationLoadStr)!;
        }
        set
        {
            CombinationLoadStr = JsonSerializer.Serialize(value);
        }
    }
    public void GetCombinationLoad()
    {
        CombinationLoadList = JsonSerializer.Deserialize<List<CombinationLoad>>(CombinationLoadStr)!;
    }
    public void SetCombinationLoadStr()
    {
        CombinationLoadStr = JsonSerializer.Serialize(CombinationLoadList);
    }
}

public class CombinationLoad
{
    public string CombinationName { get; set; }
    public CombinationLoadType LoadType { get; set; }
    public bool FlagLoad { get; set; }
}
