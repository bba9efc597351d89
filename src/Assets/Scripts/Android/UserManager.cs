/*
 * One shared user record can be reached through the static sharedInstance. The user, its game list
 * and each game entry are serializable. Every string field starts as an empty string and the list
 * starts empty, so a fresh object holds no nulls.
 */
using System;
using System.Collections.Generic;

public class UserManager {

	public static UserManager sharedInstance = new UserManager();

	public User USER = new User();
}

[Serializable]
public class User {

	public string username = string.Empty;
	public string parent_user_id = string.Empty;
	public string email = string.Empty;
	public string password = string.Empty;
	public UserGames userGames = new UserGames();
}

[Serializable]
public class UserGames {

	public List<UserGame> game = new List<UserGame>();
}

[Serializable]
public class UserGame {

	public string gameName = string.Empty;
	public int flag;
	public string GameVersion = string.Empty;
}
