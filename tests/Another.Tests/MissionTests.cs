/*
 * Follows the mission from the ship's panels through pickups to the ending. Mission progress sits
 * in the static Map.mission, which some tests set directly, and inventory items are added by hand
 * to reach each stage quickly.
 */
using Xunit;

public class MissionTests
{
	[Fact]
	public void the_ship_leads_the_mission_to_its_ending()
	{
		Game g = Game.started();
		g.enter(Map.Location.FOREST, 2, 2);
		// Facing up from (15,9) puts the ship's tile at (15,8) in front of the player.
		g.place(15, 9, 0);
		g.panel(2);
		Assert.Equal(1, Map.mission);
		g.panel(2);
		// Ten diamonds are what move the ship's panel from 2 to 4 and the mission from 1 to 2.
		g.player.diamonds = 10;
		g.panel(4);
		Assert.Equal(2, Map.mission);
		Assert.Equal(0, Map.ship_src.Y);
		g.panel(4);

		g.place(27, 25, 4);
		g.walk("down");
		Assert.Equal(4, g.map.collected);
		g.key(' ');
		// Three Scientists bring panel 5, mission 3 and weapon 4 as the current weapon.
		for(int i = 0; i < 3; i++) g.map.myinventory.add("Scientist");
		g.place(15, 9, 0);
		g.panel(5);
		Assert.Equal(3, Map.mission);
		Assert.Equal(4, g.player.current_weapon);
		g.panel(6);

		for(int i = 0; i < 3; i++) g.map.myinventory.add("Satellite");
		g.enter(Map.Location.LAKE, 3, 2);
		g.place(27, 24, 4);
		g.walk("down");
		Assert.Equal(10, g.map.collected);
		g.key(' ');
		g.enter(Map.Location.FOREST, 2, 2);
		g.place(15, 9, 0);
		// With three Satellites as well, Space at the ship starts intro part 5 instead of a panel.
		g.key(' ');
		Assert.Equal(Another.State.INTRO, g.state);
		Assert.Equal(5, g.intropart);
		g.key(' ');
		Assert.Equal(6, g.intropart);
		g.key(' ');
		Assert.Equal(Another.State.WELCOME, g.state);
	}

	[Fact]
	public void scientists_and_satellites_wait_for_their_task()
	{
		Game g = Game.started();
		g.enter(Map.Location.FOREST, 2, 2);
		g.place(27, 25, 4);
		g.walk("down");
		// With the mission not yet at this stage, walking onto (27,26) shows panel 90; the item
		// stays as tile 9 and is not taken.
		Assert.Equal(Another.State.INFORMATION, g.state);
		Assert.Equal(90, g.map.moreinfo);
		g.key(' ');
		g.tick(3);
		Assert.Equal(Another.State.GAME, g.state);
		Assert.Equal(9, g.tile(27, 26));

		Map.mission = 2;
		g.enter(Map.Location.LAKE, 3, 2);
		g.place(27, 24, 4);
		g.walk("down");
		Assert.Equal(92, g.map.moreinfo);
		g.key(' ');
		Assert.Equal(12, g.tile(27, 25));
		// At mission 2 the lake item shows panel 92 and leaves tile 12, and no Satellite enters
		// the inventory.
		Assert.Equal(0, g.map.myinventory.count("Satellite"));
	}

	[Fact]
	public void the_desert_satellite_sets_off_the_earthquake()
	{
		Game g = Game.started();
		Map.mission = 3;
		g.enter(Map.Location.DESERT, 3, 1);
		g.place(27, 16, 0);
		g.walk("up");
		Assert.Equal(Another.State.INFORMATION, g.state);
		Assert.Equal(2, g.map.moreinfo);
		Assert.Equal(2, g.tile(27, 10));
		Assert.Equal(1, g.tile(27, 19));
		Assert.Equal(1, g.tile(8, 26));
		Assert.Equal(2, g.tile(5, 5));
		Assert.Equal(2, g.tile(5, 20));
		g.key(' ');
		// The first step up reached row 15, so six more steps end on row 9, passing row 10, which
		// the quake set to value 2.
		g.walk("up", 6);
		Assert.Equal(9, g.py);
	}
}
