/*
 * Exercises the two phone plugins directly: Storage, whose tables are files in isolated storage,
 * and the Player wrapper over the phone's music. Each storage test first deletes its table file,
 * because rows persist across Storage instances and across test runs. Row is the serialised record
 * type, keyed by Id.
 */
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using WindowsPhoneDatabase;
using WindowsPhoneMediaPlayer;
using Xunit;

[DataContract]
public class Row
{
	[DataMember] public int Id { get; set; }
	[DataMember] public string Name { get; set; }
}

public class PluginTests
{
	const string table = "TestRows";

	static Storage NewStorage()
	{
		Storage storage = new Storage();
		storage.EnsureTable<Row>(table, "Id");
		return storage;
	}

	[Fact]
	public void StorageKeepsRowsAcrossInstances()
	{
		// Removes the table's file so rows from earlier runs do not count.
		using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
			if (store.FileExists(table + ".table")) store.DeleteFile(table + ".table");
		Storage first = NewStorage();
		Assert.True(first.Insert(table, new Row { Id = 1, Name = "a" }));
		Assert.True(first.Insert(table, new Row { Id = 2, Name = "b" }));
		// A second row with an existing key is refused.
		Assert.False(first.Insert(table, new Row { Id = 2, Name = "again" }));

		// A new instance reads the rows the first one wrote.
		Storage second = NewStorage();
		Assert.Equal(2, second.Select<Row>(table).Length);
		Assert.True(second.Update(table, new Row { Id = 2, Name = "B" }));
		Assert.Equal("B", NewStorage().SelectKey<Row>(table, 2).Name);
		Assert.True(second.Delete<Row>(table, 1));
		// Deleting a key that is already gone returns false, as does updating a key that was never
		// stored.
		Assert.False(second.Delete<Row>(table, 1));
		Assert.Null(NewStorage().SelectKey<Row>(table, 1));
		Assert.False(second.Update(table, new Row { Id = 9 }));
	}

	[Fact]
	public void StorageAutoIncrementsZeroKeys()
	{
		using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
			if (store.FileExists("AutoRows.table")) store.DeleteFile("AutoRows.table");
		Storage storage = new Storage();
		storage.EnsureTable<Row>("AutoRows", "Id");
		// After this call for the table, rows inserted with Id 0 get 1, then 2.
		storage.EnsureParameters("AutoRows", 1);
		Row row = new Row();
		Assert.True(storage.Insert("AutoRows", row));
		Assert.True(storage.Insert("AutoRows", new Row()));
		Assert.Equal(1, row.Id);
		Assert.Equal(2, storage.SelectKey<Row>("AutoRows", 2).Id);
	}

	[Fact]
	public void PlayerPausesAndResumesThePhonesMusic()
	{
		// Player's state follows the static MediaPlayer, so the test stops the music again at its
		// end.
		Microsoft.Xna.Framework.Media.MediaPlayer.Play();
		Assert.Equal(Player.MediaState.Playing, Player.State);
		Player.Pause();
		Assert.Equal(Player.MediaState.Paused, Player.State);
		Player.Resume();
		Assert.Equal(Player.MediaState.Playing, Player.State);
		Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
	}
}
