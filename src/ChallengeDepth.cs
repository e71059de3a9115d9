/// <summary>
/// Numbers twenty-five challenge screen elements from 0 to 24 in declared order, from Mask and
/// Background through the tabs, list, reward and empty-state parts up to the receive popup title,
/// body and detail.
/// </summary>
public enum ChallengeDepth
{
	Mask = 0,
	Background = 1,
	Tab = 2,
	NormalTab = 3,
	LimitedTab = 4,
	TabLabel = 5,
	ScrollBase = 6,
	ReceivableCountBadge = 7,
	ReceivableCountLabel = 8,
	ScrollBar = 9,
	CloseButton = 10,
	Contents = 11,
	ChallengeTitle = 12,
	AchieveStatus = 13,
	TimeLimit = 14,
	RewardItemName = 15,
	RewardItemIcon = 16,
	RewardItemReceiveButton = 17,
	RewardItemAllReceiveButton = 18,
	ContentDetail = 19,
	MissionEmptyLabel = 20,
	ChallengeEmptySprite = 21,
	ReceivePopupTitle = 22,
	ReceivePopupBody = 23,
	ReceivePopupDetail = 24,
}
