namespace App.Ui.Binding
{
	public enum FontType
	{
		ddl_pos_control,
		ddl_drop_down_list,
		ddl_report_control
	}
}
