<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="mapping_regionbranch.aspx.cs" Inherits="Setting_mapping_regionbranch" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Mapping region branch</title>
</head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="confirm_value" name="confirm_value" />
        <asp:Label ID="lbbranchcode" runat="server" Text="Branch Code" />
        <asp:TextBox ID="tbaddbranchcode" runat="server" />
        <asp:Label ID="lbbranchname" runat="server" Text="Branch Name" />
        <asp:TextBox ID="tbaddbranchname" runat="server" />
        <asp:Button ID="btnadddata" runat="server" Text="Add" OnClick="btnadddata_Click" />
        <asp:GridView ID="gv_setting" runat="server" AutoGenerateColumns="false" OnRowCreated="OnRowCreated" OnRowEditing="OnRowEditing" OnRowDeleting="OnRowDeleting">
            <Columns>
                <asp:BoundField DataField="BranchCode" HeaderText="Branch Code" />
                <asp:BoundField DataField="BranchName" HeaderText="Branch Name" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton runat="server" CommandName="Edit" Text="Edit" />
                        <asp:LinkButton runat="server" CommandName="Delete" Text="Delete" OnClientClick="document.getElementById('confirm_value').value = confirm('Delete this row?') ? 'Yes' : 'No';" />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:LinkButton ID="updatesetting" runat="server" Text="Update" OnClick="OnUpdate" />
                        <asp:LinkButton ID="canclesetting" runat="server" Text="Cancel" OnClick="canclesetting_Click" />
                    </EditItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
