// Plays the host's part: starts a new map from the seed and runs the script on it.
// Arguments: map size, number of players, seed.
RandomMap.NewMap(int.Parse(args[2]));
RandomMap.cNumberNonGaiaPlayers=int.Parse(args[1]);
RMScript script=(RMScript)new RMScript();
script.questMapSize=args[0];
script.Main();
