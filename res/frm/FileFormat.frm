\DEF-V1\frm\type\name\text\x\y\width\height\command\parent\items
\FRM-V1\frm\form\\File format\0\0\280\80
\FRM-V1\frm\label\lblFormat\Encoding\8\12\80\20
\FRM-V1\frm\combobox\ini_SelectedFileFormat\utf-8\96\8\170\24\\\/utf-8/utf-16/us-ascii
\FRM-V1\frm\button\btnOk\OK\178\42\88\28\formsaveandclose
