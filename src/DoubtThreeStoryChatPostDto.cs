/// <summary>
/// One post of a third-season chat: the same data as a second-season post, so the second season's
/// post build helper draws it.
/// </summary>
public class DoubtThreeStoryChatPostDto : DoubtTwoStoryChatPostDto
{
}
