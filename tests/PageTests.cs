/*
 * Drives the region-branch mapping page over HTTP against a running server and a local MySQL
 * database named pos. Each test seeds rows through MySqlConnector, fetches the page, scrapes its
 * inputs and postback targets with regular expressions, and posts the form back the way the
 * ASP.NET page expects. It then checks both the returned HTML and the table contents.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using MySqlConnector;
using Xunit;

// Drives the page served by start.sh as a browser does: GET, then post the form back.
public class PageTests
{
    const string Url = "http://127.0.0.1:8080/mapping_regionbranch.aspx";

    readonly HttpClient client = new HttpClient();

    /// <summary>
    /// Opens a new connection for each call and returns the first column of the first row, which is
    /// null when no row matches.
    /// </summary>
    static object Db(string sql, string code, string name = null)
    {
        using (MySqlConnection con = new MySqlConnection("Server=127.0.0.1;Database=pos;Uid=pos;Pwd=pos"))
        {
            con.Open();
            MySqlCommand command = new MySqlCommand(sql, con);
            command.Parameters.AddWithValue("@code", code);
            command.Parameters.AddWithValue("@name", name);
            return command.ExecuteScalar();
        }
    }

    static void Seed(string code, string name)
    {
        // The LIKE prefix delete also removes longer codes, so seeding "T-EDIT" clears a "T-EDIT2"
        // left over from an earlier run.
        Db("DELETE FROM ponta_mappingregionbranch WHERE BranchCode LIKE CONCAT(@code, '%')", code);
        if (name != null)
        {
            Db("INSERT INTO ponta_mappingregionbranch (BranchCode, BranchName) VALUES (@code, @name)", code, name);
        }
    }

    static string Name(string code)
    {
        // The cast gives null when the code has no row, and the delete and update tests rely on
        // that.
        return (string)Db("SELECT BranchName FROM ponta_mappingregionbranch WHERE BranchCode = @code", code);
    }

    // The grid row that shows the code, as plain text or in an edit box.
    static string Row(string html, string code)
    {
        // The code must be followed by </td> or a closing quote, so "T-EDIT" never matches a
        // "T-EDIT2" row. The lazy .*? stops at that row's own </tr>, and an empty string means no
        // row shows the code.
        return Regex.Match(html, "<tr>\\s*<td>(" + code + "</td>|<input[^>]*value=\"" + code + "\").*?</tr>", RegexOptions.Singleline).Value;
    }

    // The postback target of the link with the given text.
    static string Link(string row, string text)
    {
        // Group 1 is the control name inside __doPostBack, whose quotes the page encodes as &#39;.
        // It is empty when no link has that text.
        return Regex.Match(row, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + text + "<").Groups[1].Value;
    }

    // Posts the page's inputs back with the event target and the given fields changed.
    async Task<string> Post(string html, string target, params string[] fields)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        // Only hidden and text inputs are gathered, so a button is sent only when named in fields,
        // as btnadddata is in Add.
        foreach (Match input in Regex.Matches(html, "<input [^>]*type=\"(?:hidden|text)\"[^>]*>"))
        {
            string value = Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value;
            form[Regex.Match(input.Value, "name=\"([^\"]*)\"").Groups[1].Value] = WebUtility.HtmlDecode(value);
        }
        form["__EVENTTARGET"] = target;
        // fields must alternate name and value, and each name replaces any scraped value.
        for (int i = 0; i < fields.Length; i += 2)
        {
            form[fields[i]] = fields[i + 1];
        }
        HttpResponseMessage response = await client.PostAsync(Url, new FormUrlEncodedContent(form));
        return await response.Content.ReadAsStringAsync();
    }

    Task<string> Add(string html, string code, string name)
    {
        // An empty event target together with the button's name and value posts as a click on
        // btnadddata.
        return Post(html, "", "tbaddbranchcode", code, "tbaddbranchname", name, "btnadddata", "Add");
    }

    // Presses the link with the given text in the grid row that shows the code.
    async Task<string> Press(string code, string text, params string[] fields)
    {
        string html = await client.GetStringAsync(Url);
        // A fresh GET gives the postback the page's current state before the row's link is looked
        // up.
        return await Post(html, Link(Row(html, code), text), fields);
    }

    [Fact]
    public async Task ListShowsTheTableRows()
    {
        Seed("T-LIST", "Listed");
        Assert.Contains("<td>Listed</td>", Row(await client.GetStringAsync(Url), "T-LIST"));
    }

    [Fact]
    public async Task AddInsertsAndShowsTheRow()
    {
        Seed("T-ADD", null);
        string html = await Add(await client.GetStringAsync(Url), "T-ADD", "Added");
        Assert.Equal("Added", Name("T-ADD"));
        Assert.Contains("<td>Added</td>", Row(html, "T-ADD"));
    }

    [Fact]
    public async Task AddRefusesAnEmptyFieldAndAnExistingCode()
    {
        Seed("T-DUP", "First");
        string html = await Add(await client.GetStringAsync(Url), "T-DUP", "");
        Assert.Contains("alert('Please insert data.')", html);
        // Posting from the rejected page shows that a failed add keeps the typed name in its box.
        html = await Add(html, "T-DUP", "Second");
        Assert.Contains("alert('Add data failed.')", html);
        Assert.Contains("value=\"Second\"", html);
        Assert.Equal("First", Name("T-DUP"));
    }

    [Fact]
    public async Task EditThenUpdateWritesCodeAndNameOnTheOriginalCode()
    {
        Seed("T-EDIT", "Before");
        string html = await Press("T-EDIT", "Edit");
        string row = Row(html, "T-EDIT");
        // In edit mode the row's first two named inputs are taken as the code box and the name
        // box.
        string[] boxes = Regex.Matches(row, "name=\"([^\"]+)\"").Select(m => m.Groups[1].Value).ToArray();
        html = await Post(html, Link(row, "Update"), boxes[0], "T-EDIT2", boxes[1], "After");
        // Update is keyed on the original code, so the old code disappears and the new one holds
        // the name.
        Assert.Null(Name("T-EDIT"));
        Assert.Equal("After", Name("T-EDIT2"));
        Assert.Contains("<td>After</td>", Row(html, "T-EDIT2"));
    }

    [Fact]
    public async Task CancelLeavesEditModeWithoutWriting()
    {
        Seed("T-CANCEL", "Kept");
        string html = await Press("T-CANCEL", "Edit");
        string row = Row(html, "T-CANCEL");
        string box = Regex.Match(row, "name=\"([^\"]+)\"").Groups[1].Value;
        // The changed text in the box must be discarded by Cancel.
        html = await Post(html, Link(row, "Cancel"), box, "Changed");
        Assert.Contains("<td>Kept</td>", Row(html, "T-CANCEL"));
        Assert.Equal("Kept", Name("T-CANCEL"));
    }

    [Fact]
    public async Task DeleteWithConfirmYesDeletesTheRow()
    {
        // An empty code prefix clears the table, so the row deleted is the last one.
        Seed("", null);
        Seed("T-DELETE", "Deleted");
        // confirm_value carries the answer to the page's confirmation, and "Yes" lets the delete
        // go ahead.
        string html = await Press("T-DELETE", "Delete", "confirm_value", "Yes");
        Assert.Null(Name("T-DELETE"));
        Assert.Equal("", Row(html, "T-DELETE"));
    }

    [Fact]
    public async Task DeleteWithConfirmNoKeepsTheRow()
    {
        Seed("T-KEEP", "Kept");
        string html = await Press("T-KEEP", "Delete", "confirm_value", "No");
        Assert.Contains("alert('You are canceled.')", html);
        Assert.Equal("Kept", Name("T-KEEP"));
    }
}
