/*
 * Starts a run when the process button is clicked. It checks that a save-to list is chosen and
 * copies the form's inputs into the session. Next it logs the start, calls a member on the menu
 * object through a cached dynamic call site, and clears the earlier logs, results and targets. It
 * then resets the counters and paging, locks the inputs, starts the timers, saves the session,
 * opens the site, logs in when a user name is set, and goes on to paging. A failure at any stage
 * is logged with its step number and undoes the start.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Obsalin
{
  public partial class FrmPropertycloudMu : FrmWithCallBack
  {
    /// <summary>
    /// Static, so the binder is built only once for all form instances, on the first click.
    /// </summary>
    private static CallSite<Action<CallSite, object, Account, string>> frmMenuCallSite;

    /// <summary>
    /// An async void handler, so its exceptions have no caller; the awaits stay inside the try so
    /// the catch below receives them.
    /// </summary>
    private async void BtnProses_Click(object sender, EventArgs e)
    {
      // Set before each stage, so the catch can log how far the start got; for example, a failure
      // while the browser opens logs step 6.
      int step = 0;
      try
      {
        step = 1;
        if (string.IsNullOrEmpty(this.SaveToList.Text))
        {
          this.ShowWarningDialog(T.SelectListBeforeStart, false);
          return;
        }
        step = 2;
        // Disabled so that a second click cannot start another run while this one sets up; only
        // the catch turns it back on.
        this.BtnProses.Enabled = false;
        step = 3;
        this.Session.Category = this.Category.Text;
        // Convert.ToInt32 throws on text that is not a number, which reaches the catch with step
        // 3.
        this.Session.TargetLimit = Convert.ToInt32(this.LimitResults.Text);
        this.Session.IsDebug = this.IsDebug.Checked;
        this.Session.IsLoadImage = this.IsLoadImages.Checked;
        step = 4;
        this.Session.LastProcess = Module1.SERT("", 934761861);
        this.AddLog(T.Starting, Module1.SERT("ᑁᑦᑮᑧ", 684463112), true);
        if (FrmPropertycloudMu.frmMenuCallSite == null)
        {
          // The member name is resolved at runtime on whatever FrmMenu holds, with Account passed
          // as its compile-time type and the third argument as a constant. A missing member throws
          // RuntimeBinderException into the catch, and any return value is discarded.
          FrmPropertycloudMu.frmMenuCallSite = CallSite<Action<CallSite, object, Account, string>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, Module1.SERT("", 1685431024), null, typeof(FrmPropertycloudMu), new CSharpArgumentInfo[3]
          {
            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
          }));
        }

        FrmPropertycloudMu.frmMenuCallSite.Target(FrmPropertycloudMu.frmMenuCallSite, this.FrmMenu, this.Account, Module1.SERT("ࣜ", 1793263852));
        this.Log.ClearData();
        this.Result.ClearData();
        this.Session.Targets.Clear();

        if (this.LimitResults.Text == Module1.SERT("ã", 688259283))
        {
          this.LimitResults.Text = Module1.SERT("ꀽꀼ", 152215564);
        }

        this.Session.SearchKeyword = "";
        this.Session.Category = this.Category.Text;
        this.Session.TargetLimit = Convert.ToInt32(this.LimitResults.Text);
        // Checked nodes at any depth, in pre-order, supply the list ids (their names). The next
        // line takes their texts in the same order, so the two lists match index by index.
        this.Session.ListIds = TreeviewHelper.Descendants(this.SaveToList.Nodes).Where(n => n.Checked).Select(n => n.Name).ToList();
        this.Session.ListIdsStr = TreeviewHelper.Descendants(this.SaveToList.Nodes).Where(n => n.Checked).Select(n => n.Text).ToList();
        this.Session.IsDebug = this.IsDebug.Checked;

        this.SetInputsEnabled(false);
        this.Progres.Visible = false;
        this.BtnExportToExcel.Visible = this.Result.Datas.Count > 0;
        this.Session.Page = 1;
        this.Session.ScrollKe = 1;
        this.Session.IsProcessing = true;
        this.Session.IsStopScroll = false;
        this.BtnProses.Text = T.Stop;
        this.Session.JmlInsert = 0;
        this.Session.JmlUpdate = 0;
        this.Session.JmlIgnored = 0;
        step = 5;

        // Both timers start before the browser opens, and the catch turns them off again.
        this.timerSaveSetting.Enabled = true;
        this.timerSaveToDb.Enabled = true;
        this.Session.LastUpdate = DateTime.Now;
        this.SaveSession(false);
        step = 6;
        // With "" the browser opens the SiteUrl setting and reports true only for HTTP 200; on
        // false, neither login nor paging runs.
        bool browserStarted = await this.Browser.InitDriver("");
        if (browserStarted && !this.Session.Cfg.Username.IsNullOrEmpty())
          await this.AutoLogin();
        if (browserStarted)
          this.ScrollAndNextPage();
      }
      catch (Exception ex)
      {
        this.AddLog(string.Format(Module1.SERT("", 1270338781), step, ex.Message), Module1.SERT("긂긵긵긨긵", 1092070983), true);
        this.timerSaveSetting.Enabled = false;
        this.timerSaveToDb.Enabled = false;
        this.Session.IsProcessing = false;
        this.BtnProses.Text = T.Start;
        this.BtnProses.Enabled = true;
        // Restores what the start changed, so a new click can try again.
        this.SetInputsEnabled(true);
      }
    }

    /// <summary>Turns off the controls a run locks, or turns them back on.</summary>
    private void SetInputsEnabled(bool enabled)
    {
      // The start passes false to lock these controls for the run, and the catch passes true to
      // free them.
      this.Category.Enabled = enabled;
      this.LimitResults.Enabled = enabled;
      this.SaveToList.Enabled = enabled;
      this.BtnAddList.Enabled = enabled;
      this.BtnRefreshList.Enabled = enabled;
      this.BtnOtherOptions.Enabled = enabled;
      this.BtnActions.Enabled = enabled;
    }
  }
}
