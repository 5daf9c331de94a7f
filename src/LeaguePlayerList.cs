/*
 * Holds the list of ServerPlayer entries that make up a league.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaguePlayerList
{
    public List<ServerPlayer> List = new List<ServerPlayer>();
}
