using System;
using System.Collections.Generic;

namespace IceCreamCalculator;

/// <summary>
/// Represents a collection of string tags with specialized constructors and display helpers.
/// </summary>
[Serializable]
public class Tags : IEnumerable<string>
{
	/// <summary>
	/// Through Add, entries are kept trimmed, uppercase, unique and sorted.
	/// </summary>
	private List<string> taglist = [];

	// row tag of the total line in ingredient lists (ListIngredientsForm)
	public const string TotalRow = "TotalRow";

	/// <summary>
	/// Initializes a new instance of the <see cref="Tags"/> class.
	/// </summary>
	public Tags() { }

	/// <summary>
	/// Initializes a new instance of the <see cref="Tags"/> class by copying another instance.
	/// </summary>
	/// <param name="t">The tags instance to copy.</param>
	public Tags(Tags t)
	{
		// Copying goes through Add, which normalises each entry again. Entries that are already
		// normalised pass through unchanged.
		Add(t.taglist);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Tags"/> class with a list of tags.
	/// </summary>
	/// <param name="tags">The initial list of tags.</param>
	public Tags(List<string> tags)
	{
		Add(tags);
	}

	/// <summary>
	/// Gets the number of tags in the collection.
	/// </summary>
	public int Count
	{
		get
		{
			return taglist.Count;
		}
	}

	/// <summary>
	/// Adds multiple tags to the collection from an <see cref="IEnumerable{T}"/> source.
	/// </summary>
	/// <param name="l">The collection of tags to add.</param>
	public void Add(IEnumerable<string> l)
	{
		foreach (string s in l)
		{
			Add(s);
		}
	}

	/// <summary>
	/// Adds multiple tags to the collection from another <see cref="Tags"/> instance.
	/// </summary>
	/// <param name="t">The tags instance to add.</param>
	public void Add(Tags t)
	{
		Add(t.taglist);
	}

	/// <summary>
	/// Adds a single tag to the collection if it does not already exist.
	/// The tag is trimmed and converted to uppercase.
	/// </summary>
	/// <param name="t">The tag to add.</param>
	public void Add(string t)
	{
		// " milk " and "MILK" become the same tag. A null argument throws a NullReferenceException
		// here.
		t = t.Trim().ToUpper();

		if (taglist.Contains(t))
		{
			return;
		}

		taglist.Add(t);
		// Sorting after every insert keeps enumeration, Get and Display in sorted order.
		taglist.Sort();
	}

	/// <summary>
	/// Determines whether the collection contains the given tag.
	/// The tag is trimmed and converted to uppercase before the lookup.
	/// </summary>
	/// <param name="t">The tag to look for.</param>
	/// <returns><c>true</c> if the tag is present; otherwise <c>false</c>.</returns>
	public bool HasTag(string t)
	{
		// The same normalisation as Add makes lookups match the stored form.
		t = t.Trim().ToUpper();

		return taglist.Contains(t);
	}

	/// <summary>
	/// Removes a tag from the collection if it exists.
	/// </summary>
	/// <param name="t">The tag to remove.</param>
	public void Delete(string t)
	{
		t = t.Trim().ToUpper();

		// Removing a single occurrence is enough because Add never stores duplicates.
		int index = taglist.IndexOf(t);

		if (index >= 0)
		{
			taglist.RemoveAt(index);
		}
	}

	/// <inheritdoc/>
	public IEnumerator<string> GetEnumerator()
	{
		return taglist.GetEnumerator();
	}

	/// <inheritdoc/>
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Tags"/> class from a newline-separated string.
	/// </summary>
	/// <param name="t">A string containing tags separated by newlines.</param>
	public Tags(string t)
	{
		// This splits on '\n' only. The per-line Trim drops the '\r' from CRLF and blank lines are
		// skipped, so "a\r\n b \n\n" gives ["A", "B"].
		string[] tags = t.Trim().Split('\n');

		foreach (string s in tags)
		{
			string n = s.Trim().ToUpper();

			if (n != "")
			{
				taglist.Add(n);
			}
		}

		taglist.Sort();
	}

	/// <summary>
	/// Removes all tags from the collection.
	/// </summary>
	public void Clear()
	{
		taglist.Clear();
	}

	/// <summary>
	/// Gets a semicolon-separated representation of the tags.
	/// Returns an empty string if there are no tags.
	/// </summary>
	public string Get
	{
		get
		{
			if (taglist.Count == 0)
			{
				return "";
			}

			// For example, ["A", "B"] gives "A;B".
			return string.Join(";", taglist);
		}
	}

	/// <summary>
	/// Gets a comma-and-space-separated display representation of the tags.
	/// Returns an empty string if there are no tags.
	/// </summary>
	public string Display
	{
		get
		{
			if (taglist.Count == 0)
			{
				return "";
			}

			return string.Join(", ", taglist);
		}
	}
}
