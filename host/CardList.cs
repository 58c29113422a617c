// The loader of the card list (data/cards.tsv) into the CardDictionary's children: one "Card <id>" object per row.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class CardList
{
	/// <summary>
	/// Adds a child "Card <id>" with a CardController under the dictionary for each row of the card list:
	/// the header names the CardController fields, enums are written by name, arrays comma-separated.
	/// The face is a blank placeholder texture named after the card.
	/// </summary>
	public static void Load(GameObject cardDictionary)
	{
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "data", "cards.tsv"));
		FieldInfo[] fields = lines[0].Split('\t').Select(name => typeof(CardController).GetField(name)
			?? throw new InvalidDataException("cards.tsv: CardController has no field " + name)).ToArray();
		foreach (string line in lines.Skip(1).Where(l => l.Trim().Length > 0))
		{
			string[] cells = line.Split('\t');
			if (cells.Length != fields.Length)
			{
				throw new InvalidDataException("cards.tsv: " + fields.Length + " cells expected in: " + line);
			}
			var card = new GameObject("Card");
			card.transform.SetParent(cardDictionary.transform, false);
			var controller = card.AddComponent<CardController>();
			for (int i = 0; i < fields.Length; i++)
			{
				fields[i].SetValue(controller, Parse(fields[i].FieldType, cells[i].Trim()));
			}
			card.name = "Card " + controller.cardId;
			controller.face = new Texture2D(1, 1) { name = card.name };
		}
	}

	static object Parse(Type type, string text)
	{
		if (type.IsArray)
		{
			string[] items = text.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			Array array = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++)
			{
				array.SetValue(Parse(type.GetElementType(), items[i]), i);
			}
			return array;
		}
		if (type.IsEnum)
		{
			return Enum.Parse(type, text);
		}
		if (type == typeof(string))
		{
			return text;
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}
}
