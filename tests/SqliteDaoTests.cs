// Runs one of the game's Sqlite DAOs (SearchEffectListDao) over the SQLite stand-in, against a database built from SQL text.
using System.Collections.Generic;
using System.IO;
using LANNEZO.Core;
using Xunit;

/// <summary>
/// Builds a small SQLite file with two effect sets, runs the DAO for set 2 through its phases, and
/// checks that the callback gets that set's undeleted effects, ordered by sort number.
/// </summary>
public class SqliteDaoTests
{
	[Fact]
	public void SearchEffectListDaoReadsTheUndeletedEffectsOfItsSetInOrder()
	{
		// The temporary directory must exist before the resource file can be saved into it.
		Directory.CreateDirectory(VFDownloadDirectory.Temporary.Path);
		var dbFile = new VFResource("SqliteDaoTests.db", VFDownloadDirectory.Temporary);
		dbFile.Save(new byte[0]);
		new SqliteDatabase(dbFile).ExecuteNonQuery(@"
CREATE TABLE m_effect_set (m_effect_set_id INTEGER, caption TEXT, del_flag INTEGER);
CREATE TABLE m_effect (m_effect_id INTEGER, m_effect_set_id INTEGER, caption TEXT, effect_type INTEGER, sort_number INTEGER, del_flag INTEGER);
INSERT INTO m_effect_set VALUES (1, 'one', 0), (2, 'two', 0);
INSERT INTO m_effect VALUES (10, 1, 'other set', 1, 1, 0), (20, 2, 'second', 2, 2, 0), (21, 2, 'first', 1, 1, 0), (22, 2, 'deleted', 1, 0, 1);");

		IList<SearchEffectDto> effects = null;
		var dao = new SearchEffectListDao(dbFile, result => effects = result, 2);
		// The phases run in order on this thread, so effects is filled once they return.
		dao.PreExecute();
		dao.Background();
		dao.PostExecute();

		// In set 2, row 22 is dropped as deleted, and rows 21 (sort 1) and 20 (sort 2) remain, in
		// that order; row 10 belongs to set 1.
		Assert.Equal(new[] { 21, 20 }, new[] { effects[0].Id, effects[1].Id });
		Assert.Equal(2, effects.Count);
		// effects[1] is row 20, whose effect_type is 2.
		Assert.Equal((SearchEffectType)2, effects[1].Type);
	}
}
