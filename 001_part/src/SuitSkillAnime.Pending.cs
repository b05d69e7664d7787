// Stands in for SuitSkillAnime.cs (issue 7) until that file compiles: SkillParam.activationSuitAnime names the type.
// Delete this file when SuitSkillAnime.cs leaves Game.csproj's Compile Remove list.
using UnityEngine;

public class SuitSkillAnime : MonoBehaviour
{
}
