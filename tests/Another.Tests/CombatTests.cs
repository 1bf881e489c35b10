/*
 * Tests the player's weapons, enemy tanks and damage by driving a Game with key presses and timer
 * ticks, then reading the map's tiles and the player's and tanks' fields. Each test begins from
 * Game.started, which deactivates every tank, so any enemy a test needs is set up by hand. Shots
 * and tanks are read from the map's private arrays through reflection, and tick counts give shots
 * and timers time to play out before the asserts.
 */
using Xunit;

public class CombatTests
{
	/// <summary>
	/// Reads the map's non-public "myshot" array by reflection; the tests index its slots directly.
	/// </summary>
	static Shot[] shots(Game g) { return (Shot[])Game.field(g.map, "myshot"); }
	static Tank[] tanks(Game g) { return (Tank[])Game.field(g.map, "mytank"); }

	[Fact]
	public void z_fires_the_weapon_that_x_selects()
	{
		Game g = Game.started();
		// Walking down from (4,23) onto (4,24) in this region takes the item that sets collected
		// to 5, and Space dismisses its panel before X switches weapon.
		g.enter(Map.Location.FOREST, 2, 2);
		g.place(4, 23, 4);
		g.walk("down");
		Assert.Equal(5, g.map.collected);
		g.key(' ');
		g.key('x');
		Assert.Equal(1, g.player.current_weapon);
		// Facing 4 is down, so the shot travels toward (26,22); place clamps the view, giving mapx
		// 12, x 14, mapy 14, y 7.
		g.place(26, 21, 4);
		g.key('z');
		Assert.Equal(4, g.player.weapon[1]);
		g.tick(20);
		Assert.Equal(2, g.tile(26, 22));
	}

	[Theory]
	[InlineData((int)Map.Location.FOREST, 2, 2, 26, 21, 4, 0, 26, 22, 4)]	// the blaster leaves a boulder
	[InlineData((int)Map.Location.FOREST, 2, 2, 4, 26, 0, 1, 4, 25, 3)]	// rockets leave crystal
	[InlineData((int)Map.Location.FOREST, 2, 2, 4, 26, 0, 4, 4, 25, 2)]	// the Omni Blaster breaks it
	[InlineData((int)Map.Location.LAKE, 3, 2, 10, 4, 4, 2, 10, 5, 0)]	// freeze ray: water to space
	[InlineData((int)Map.Location.LAKE, 3, 2, 10, 4, 4, 3, 10, 5, 4)]	// the heat gun leaves water
	[InlineData((int)Map.Location.MOUNTAIN, 2, 1, 5, 10, 0, 2, 5, 9, 2)]	// freeze ray: lava to floor
	[InlineData((int)Map.Location.ICE, 1, 2, 5, 9, 0, 3, 5, 8, 2)]	// heat gun: ice to floor
	[InlineData((int)Map.Location.ICE, 1, 2, 5, 9, 0, 2, 5, 8, 1)]	// the freeze ray leaves ice
	[InlineData((int)Map.Location.DESERT, 3, 1, 27, 18, 0, 4, 27, 17, 2)]	// Omni Blaster: crystal
	public void each_weapon_breaks_its_own_tiles(int level, int wx, int wy, int x, int y, int spr, int weapon, int tx, int ty, int after)
	{
		// Columns are the region and world cell, the player's tile and facing, the weapon index,
		// the tile one step in the facing direction, and the tile value expected 20 ticks after
		// firing. For example, facing 0 (up) from (4,26) checks (4,25).
		Game g = Game.started();
		g.enter((Map.Location)level, wx, wy);
		g.place(x, y, spr);
		// Ten rounds let a weapon fire even though it was never picked up in this game.
		g.player.weapon[weapon] = 10;
		g.player.current_weapon = weapon;
		g.key('z');
		g.tick(20);
		Assert.Equal(after, g.tile(tx, ty));
	}

	[Fact]
	public void ammunition_counts_down_and_the_freeze_ray_recharges()
	{
		Game g = Game.started();
		g.player.weapon[2] = 1;
		g.player.current_weapon = 2;
		// One Z spends the single round, taking the count from 1 to 0.
		g.key('z');
		Assert.Equal(0, g.player.weapon[2]);
		g.tick(20);
		g.key('z');
		g.tick(20);
		// With no rounds left, the second Z puts no shot in slot 0 or 1.
		Assert.False(shots(g)[0].active || shots(g)[1].active);
		g.tick(120);
		// After 120 more ticks the freeze ray is back to one round, without any pickup.
		Assert.Equal(1, g.player.weapon[2]);
		g.key('x');
		Assert.Equal(0, g.player.current_weapon);
	}

	[Fact]
	public void a_shot_stuns_an_enemy_and_destroys_it_with_the_armour()
	{
		Game g = Game.started();
		// Facing 2 is right, so the tank two tiles to the right at (8,6) is in the line of fire.
		g.place(6, 6, 2);
		Tank t = tanks(g)[0];
		t.set(8, 6, Tank.enemy.TANK);
		g.key('z');
		g.tick(20);
		Assert.True(t.active);
		Assert.Equal(Tank.direction.STUN, t.movedir);
		// Only with has_armour set does a second hit on the stunned tank deactivate it.
		g.player.has_armour = true;
		g.key('z');
		g.tick(20);
		Assert.False(t.active);

		// the stun wears off, for a tank still in its portal and for a turret; and the portal
		// ends for a tank set again in the slot of one destroyed while stunned
		g.player.has_armour = false;
		// Health is raised so that the 440 ticks that follow cannot bring it to zero.
		g.player.health = 100;
		Tank turret = tanks(g)[1], fresh = tanks(g)[2];
		turret.set(6, 8, Tank.enemy.TURRET);
		g.tick(100);
		fresh.set(8, 6, Tank.enemy.TANK);
		g.key('z');
		// Turning to face down aims the next shot at the turret at (6,8).
		g.player.spr = 4;
		g.key('z');
		t.set(3, 6, Tank.enemy.TANK);
		g.tick(340);
		Assert.Equal(Tank.direction.NONE, turret.movedir);
		Assert.NotEqual(Tank.direction.STUN, fresh.movedir);
		Assert.NotEqual(Tank.direction.PORTAL, fresh.movedir);
		Assert.NotEqual(Tank.direction.PORTAL, t.movedir);
	}

	[Fact]
	public void enemies_come_through_portals_then_move_and_fire()
	{
		Game g = Game.started();
		g.enter(Map.Location.FOREST, 2, 2);
		g.map.load_gfx();
		g.player.health = 1000;
		bool portal = true, moved = false, fired = false;
		foreach(Tank t in tanks(g))
			if(t.active) portal &= t.movedir == Tank.direction.PORTAL && g.tile(t.x, t.y) == 2;
		for(int i = 0; i < 600; i++)
		{
			g.tick();
			// A nonzero ox or oy on any active tank at any tick counts as movement; fired is set
			// by any active shot whose owner is 0.
			foreach(Tank t in tanks(g)) moved |= t.active && (t.ox != 0 || t.oy != 0);
			foreach(Shot s in shots(g)) fired |= s.active && s.owner == 0;
		}
		Assert.True(portal);
		Assert.True(moved);
		Assert.True(fired);
	}

	[Fact]
	public void hits_cost_health_and_health_zero_fails_the_mission()
	{
		Game g = Game.started();
		Shot s = shots(g)[20];
		// Slot 20 is aimed at pixel (192,192), that is tile (6,6) at 32 pixels a tile, where
		// started leaves the player.
		s.add(6*32, 6*32, 1, 0, 0, 0);
		g.tick();
		Assert.Equal(4, g.player.health);
		s.add(6*32, 6*32, 1, 0, 0, 0);
		g.tick();
		// A second hit at once costs nothing, because the first hit set invincible; zeroing it
		// below lets the next hit count.
		Assert.Equal(4, g.player.health);
		g.player.invincible = 0;
		g.player.health = 1;
		Tank t = tanks(g)[0];
		// A tank set on the player's own tile, with movedir NONE, takes the last point of health
		// and ends the game with panel 100.
		t.set(6, 6, Tank.enemy.TANK);
		t.movedir = Tank.direction.NONE;
		g.tick();
		Assert.Equal(Another.State.OVER, g.state);
		Assert.Equal(100, g.map.moreinfo);
		g.key(' ');
		Assert.Equal(Another.State.WELCOME, g.state);
	}

	[Fact]
	public void rockets_used_up_are_restocked_in_the_forest()
	{
		Game g = Game.started();
		g.enter(Map.Location.FOREST, 2, 2);
		g.place(4, 23, 4);
		g.walk("down");
		g.key(' ');
		g.enter(Map.Location.LAKE, 3, 2);
		g.place(10, 4, 4);
		g.player.current_weapon = 1;
		// Five shots fired down from (10,4) at the lake take the rocket count to -1.
		for(int i = 0; i < 5; i++) { g.key('z'); g.tick(20); }
		Assert.Equal(-1, g.player.weapon[1]);
		Assert.Equal(0, g.map.count_sprite(10));
		g.enter(Map.Location.FOREST, 2, 2);
		// Back in the forest the used-up rockets appear as one sprite of value 10.
		Assert.Equal(1, g.map.count_sprite(10));

		// used up in the forest itself, while a boulder stands
		for(int i = 0; i < 1024; i++)
			if(g.tile(i%32, i/32) == 10) g.map.set(i%32, i/32, 2);
		g.player.weapon[1] = 1;
		g.player.current_weapon = 1;
		g.key('z');
		Assert.Equal(-1, g.player.weapon[1]);
		Assert.Equal(1, g.map.count_sprite(10));
	}
}
