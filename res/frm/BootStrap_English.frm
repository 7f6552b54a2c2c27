\DEF-V1\frm\type\name\text\x\y\width\height\command\parent\items
\FRM-V1\frm\form\\Setup\0\0\360\160
\FRM-V1\frm\label\lblSavePath\Keep my word list\8\12\160\20
\FRM-V1\frm\combobox\ini_BootStrapSavePath\program\176\8\170\24\\\/program/appdata
\FRM-V1\frm\label\lblDefaultWords\Start with example words\8\42\160\20
\FRM-V1\frm\combobox\ini_BootStrapDefaultWords\yes\176\38\170\24\\\/yes/no
\FRM-V1\frm\label\lblStudyLanguage\Language to study\8\72\160\20
\FRM-V1\frm\combobox\ini_BootStrapStudyLanguage\Japanese\176\68\170\24\\\/Japanese
\FRM-V1\frm\button\btnDone\Done\258\120\88\28\formsaveandclose
