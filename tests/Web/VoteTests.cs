/*
 * Tests the home page poll with VoteId 1 and its result page. Poll rewrites that row before each
 * scenario with INSERT OR REPLACE, so no earlier votes carry over. Counts reads ValueStr, a
 * pipe-separated tally with one count per label in LabelStr. Each Browser keeps its own visitor
 * state, so a new Browser stands for a visitor who has not voted.
 */
using System;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>Jobs 21 and 22: the home page's poll (VoteId 1) and ShowVoteResult.aspx.</summary>
    [Collection("Site")]
    public class VoteTests
    {
        private readonly Site site;

        public VoteTests(Site site)
        {
            this.site = site;
        }

        private void Poll(int type, int locked)
        {
            // Type 0 renders radio buttons and 1 a multiple choice; locked 1 disables the button.
            // Labels and counts are parallel pipe lists, with all counts reset to zero.
            site.Execute("INSERT OR REPLACE INTO vote (VoteId, Title, Type, Locked, LabelStr, ValueStr, SiteLanguage) VALUES (1, '投票八号', ?, ?, '甲|乙|丙', '0|0|0', 1)", type, locked);
        }

        private string Counts()
        {
            return (string)site.Scalar("SELECT ValueStr FROM vote WHERE VoteId = 1");
        }

        [Fact]
        public void ASingleChoiceCountsOnceAndShowsTheResults()
        {
            Poll(0, 0);
            Browser visitor = new Browser(site);
            Page home = visitor.Get("Index.aspx");
            Assert.Contains("type=\"radio\"", home.Html);

            Page voted = visitor.Post(home, "VoteButton", "VoteList", "乙");
            // Choosing the second label raises only the second count, from 0|0|0 to 0|1|0.
            Assert.Equal("0|1|0", Counts());
            Assert.Contains("投票八号<span class=\"voteMsg\">[您已投票]</span>", voted.Html);
            // One vote out of one is shown as 100.0%.
            Assert.Contains("<li>乙<span>[1票;100.0%]</span></li>", voted.Html);

            // The same visitor posts the old home form again, but the counts stay 0|1|0, and a
            // fresh home page no longer offers the vote button.
            visitor.Post(home, "VoteButton", "VoteList", "甲");
            Assert.Equal("0|1|0", Counts());
            Assert.DoesNotContain("VoteButton", visitor.Get("Index.aspx").Html);

            Page result = visitor.Get("ShowVoteResult.aspx?id=1");
            Assert.Contains("<li>甲<span>[0票;0.0%]</span></li>", result.Html);
            Assert.Contains("<li>乙<span>[1票;100.0%]</span></li>", result.Html);
            Assert.Contains("[您已投票]", result.Html);
            // A new Browser has not voted, so the result page marks it as not yet voted.
            Assert.Contains("[您尚未投票]", new Browser(site).Get("ShowVoteResult.aspx?id=1").Html);
        }

        [Fact]
        public void AMultipleChoiceCountsEachChoiceAndALockedPollTakesNoVote()
        {
            Poll(1, 0);
            Browser visitor = new Browser(site);
            Page home = visitor.Get("Index.aspx");
            // Each checkbox is posted by its own indexed field; $0 and $2 raise the first and
            // third counts, giving 1|0|1.
            visitor.Post(home, "VoteButton", "VoteList$0", "甲", "VoteList$2", "丙");
            Assert.Equal("1|0|1", Counts());

            // Replaces the row with a single-choice, locked poll; its counts are reset too.
            Poll(0, 1);
            Page locked = new Browser(site).Get("Index.aspx");
            // The vote button is still rendered, but with the locked label and disabled.
            Assert.Matches("<input type=\"submit\" name=\"[^\"]*VoteButton\" value=\"投票已锁定\" [^>]*disabled", locked.Html);
        }
    }
}
