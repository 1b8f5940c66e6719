#pragma warning disable 1591

public partial class Setting_mapping_regionbranch {
    
    /// <summary>
    /// Head1 control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    /// <summary>
    /// lbbranchcode control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lbbranchcode;
    
    /// <summary>
    /// tbaddbranchcode control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox tbaddbranchcode;
    
    /// <summary>
    /// lbbranchname control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lbbranchname;
    
    /// <summary>
    /// tbaddbranchname control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox tbaddbranchname;
    
    /// <summary>
    /// btnadddata control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnadddata;
    
    /// <summary>
    /// gv_setting control.
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView gv_setting;
    
    /// <summary>
    /// form1 control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// Profile property.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    protected global::System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
}
#pragma warning restore 1591
