/// <summary>
/// Facebookのログイン状態(login_state として送信)
/// </summary>
public enum FacebookLoginState
{
	Logout = 0,
	Login = 1,
}
