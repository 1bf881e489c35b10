/*
 * Holds a list of item names for adding, removing, checking and counting; duplicates are kept, so
 * the same name can be held several times.
 */
using System;
using System.Collections.Generic;

class Inventory
{
	// create a new list to hold the inventory items
	List<string> inv = new List<string>();
	
	// constructor - resets the inventory
	public Inventory()
	{
		reset();
	}
	
	public void reset()
	{
		inv.Clear();
	}
	
	// functions
	public void add(string item)
	{
		inv.Add(item);
	}
	
	public void remove(string item)
	{
		// List.Remove takes out only the first matching entry, so each call drops one copy of a
		// duplicated item.
		inv.Remove(item);
	}
	
	public void list()
	{
		int n = 0;
		Console.WriteLine("----------");
		foreach(string item in inv)
		{
			Console.WriteLine(item);
			n++;
		}
		Console.WriteLine("----------");
		Console.WriteLine("{0} items", n);
	}
	
	public bool have(string item)
	{
		if (inv.Contains(item) == true)
			return true;

		return false;
	}
	
	public int count(string item)
	{
		int n = 0;

		foreach (string it in inv)
		{
			if (it == item)
				n++;
		}
		return n;
	}
}
