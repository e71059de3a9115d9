/*
 * Runs search effects one after another over a mask panel, then runs Callback. The effect list is
 * either supplied directly or built from the database when EffectSetId and Sqlite are set. In that
 * case one DAO per entry fills its effect, and CountUp starts the run only after every entry has
 * reported back. CreateEffect passes itself to each effect as its completion callback, so effects
 * run in list order. The mask stays until every remaining effect allows its removal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 検索演出ビルダー
/// </summary>
public class SearchEffectBuilder
{
	private enum Depth
	{
		Mask,
	}

	/// <summary>
	/// 飛んでくるエフェクトリスト
	/// </summary>
	public IList<ISearchEffect> SearchEffectList { get; set; }
	/// <summary>
	/// エフェクトセットID
	/// </summary>
	public int EffectSetId { get; set; }
	/// <summary> DB参照 </summary>
	public IVFResource Sqlite { get; set; }
	/// <summary> 処理終了時コールバック </summary>
	public Action Callback { get; set; }
	/// <summary> お知らせを待つか </summary>
	public bool IsWaitNotice { get; set; }
	/// <summary> 呼び出し元 </summary>
	public Scene.Name? CallerScene { get; set; }

	/// <summary>
	///	idtoDto
	/// </summary>
	private IList<SearchEffectDto> DtoList { get; set; }

	/// <summary>
	///	引いたカウント数
	/// </summary>
	private int CreateCount { get; set; }

	/// <summary>
	/// 現在のエフェクト番号
	/// </summary>
	private int Index;

	/// <summary>
	/// マスク削除するか
	/// </summary>
	private bool IsMaskDestroy;

	/// <summary>
	/// 生成
	/// </summary>
	public void Create()
	{
		// A database-backed set replaces any list the caller supplied. With neither a set nor a
		// non-empty list, Callback runs at once and no mask is made.
		if (EffectSetId > 0 && Sqlite != null)
		{
			SearchEffectList = new List<ISearchEffect>();
			new SearchEffectListDao(Sqlite, CreateEffectList, EffectSetId).Execute();
		}
		else if (SearchEffectList == null || SearchEffectList.Count == 0)
		{
			if (Callback != null)
				Callback();
		}
		else
		{
			CreateMaskPanelBuilder().Create(null);
			CreateEffect();
		}
	}

	/// <summary>
	/// 検索エフェクトの作成
	/// </summary>
	private void CreateEffect()
	{
		// まだ作成するエフェクトがあるか
		if (Index != SearchEffectList.Count)
		{
			// 項目(nullチェックを含む)が存在しないか
			if (SearchEffectList[Index] == null)
			{
				// A null entry is skipped by recursing to the next index and returning early, so
				// the increment at the end is not applied twice.
				Index++;
				CreateEffect();
				return;
			}
			// Index is advanced right after this start, so when the effect later calls
			// CreateEffect the next entry is taken.
			SearchEffectList[Index].Create(CreateEffect);
		}
		// お知らせを待つ設定でコールバックがあるか
		else if (IsWaitNotice && Callback != null)
		{
			Callback();
		}
		// マスクを消せるか判定
		IsMaskDestroy = JudgeMaskDestroy();
		// 次のエフェクト
		Index++;
	}

	/// <summary>
	///	演出を追加
	/// </summary>
	private void CreateEffectList(IList<SearchEffectDto> dtoList)
	{
		if (dtoList == null || dtoList.Count == 0)
		{
			Debug.Log("演出情報取得失敗");
			if (Callback != null)
				Callback();
			return;
		}
		DtoList = dtoList;
		FeelingSearchEffect feelingSearchEffect = null;

		foreach (SearchEffectDto dto in dtoList)
		{
			// Consecutive Feeling entries share one FeelingSearchEffect, and any other type clears
			// it. So Feeling, Feeling, Notice, Feeling builds three effects, the first of them
			// filled by two DAOs.
			if (dto.Type != SearchEffectType.Feeling)
				feelingSearchEffect = null;

			switch (dto.Type)
			{
				case SearchEffectType.Notice:
					{
						NoticeSearchEffect effect = new NoticeSearchEffect();
						SearchEffectList.Add(effect);
						new NoticeSearchEffectDao(Sqlite, CountUp, dto.Id, effect).Execute();
					}
					break;
				case SearchEffectType.Feeling:
					{
						if (feelingSearchEffect == null)
						{
							feelingSearchEffect = new FeelingSearchEffect();
							SearchEffectList.Add(feelingSearchEffect);
						}
						new FeelingSearchEffectDao(Sqlite, CountUp, dto.Id, feelingSearchEffect).Execute();
					}
					break;
				case SearchEffectType.GetEvidence:
					{
						GetEvidenceSearchEffect effect = new GetEvidenceSearchEffect();
						if (CallerScene.HasValue)
							effect.CallerScene = CallerScene;
						SearchEffectList.Add(effect);
						new GetEvidenceSearchEffectDao(Sqlite, CountUp, dto.Id, effect).Execute();
					}
					break;
				case SearchEffectType.Comment:
					// Comment and unknown types add no effect but are still counted, so
					// CreateCount can reach DtoList.Count.
					CountUp(false);
					break;
				default:
					CountUp();
					break;
			}
		}
	}

	/// <summary>
	///	全演出のListサイズと引いたcountを比較しCreateEffectを始めるか判定
	/// </summary>
	private void CountUp(bool result = false)
	{
		CreateCount++;
		// 全部取れていたらCreateEffectを始める
		if (CreateCount == DtoList.Count)
		{
			CreateMaskPanelBuilder().Create(null);
			CreateEffect();
		}
	}

	private IVFGameObjectBuilder CreateMaskPanelBuilder()
	{
		return new VFPanelBuilder()
		{
			NameAndDepth = PanelDepth.EffectMask,
			Children =
			{
				CreateMaskBuilder(),
			},
			IsDestroy = () => IsMaskDestroy,
			AfterDestroy = () =>
			{
				// With IsWaitNotice set, CreateEffect already ran Callback after the last effect,
				// so removing the mask must not run it again.
				if (!IsWaitNotice && Callback != null)
					Callback();
			},
		};
	}

	private IVFGameObjectBuilder CreateMaskBuilder()
	{
		return new VFGameObjectBuilder()
		{
			NameAndDepth = Depth.Mask,
			Width = (int)ScreenUtil.DisplayWidth,
			Height = (int)ScreenUtil.DisplayHeight,
		};
	}

	/// <summary>
	///	マスク解除判定
	/// </summary>
	private bool JudgeMaskDestroy()
	{
		int count = SearchEffectList.Count;
		// The scan runs from the entry just started to the end, and the mask may go only if every
		// remaining non-null effect allows it. Once Index equals Count the loop is empty and the
		// result is true, so the mask is always removed after the last effect.
		for (int index = Index; index < count; index++)
		{
			if (SearchEffectList[index] != null && !SearchEffectList[index].IsMaskDestroy)
				return false;
		}
		return true;
	}
}
