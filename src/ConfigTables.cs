/*
 * Row types for the JJC configuration tables, plus the DataJsonRoot wrapper that Newtonsoft.Json
 * deserializes into. DataManager deserializes each table's own JSON file into a fresh root and
 * reads only the matching list, so the other lists can stay null.
 */
using System.Collections.Generic;


using UnityEngine;
using LitJson;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JJCTuoLuoBase
{
    public int ID { get; set; }
    public string PName { get; set; }
    public string TName { get; set; }
    public string Shou { get; set; }
    public int AdsNumber { get; set; }
}
public class JJCBattleBase
{
    public int ID { get; set; }
    public int Number { get; set; }
    public int Gold { get; set; }
    public int SuccessGold { get; set; }
    public int FailGold { get; set; }
    public int StarNumber { get; set; }
}
public class JJCPlayerBase
{
    public int ID { get; set; }
    public int Number { get; set; }
    public string Level { get; set; }
}
public class DataJsonRoot
{
    public List<JJCTuoLuoBase> JJCTuoLuoBase { get; set; }
    public List<JJCBattleBase> JJCBattleBase { get; set; }
    public List<JJCPlayerBase> JJCPlayerBase { get; set; }
}
