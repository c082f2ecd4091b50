// Stand-in for PlayMaker's FsmVariables: global variables, each made on first use so that the
// host can set it.
using System.Collections.Generic;

namespace HutongGames.PlayMaker;

public class FsmVariables
{
    readonly Dictionary<string, FsmVector3> vector3s = new Dictionary<string, FsmVector3>();

    public static FsmVariables GlobalVariables { get; } = new FsmVariables();

    public FsmVector3 GetFsmVector3(string name)
    {
        if (!vector3s.ContainsKey(name))
            vector3s.Add(name, new FsmVector3());
        return vector3s[name];
    }
}
