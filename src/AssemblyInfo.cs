using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// アセンブリに関する一般情報は以下の属性セットをとおして制御されます。
// アセンブリに関連付けられている情報を変更するには、
// これらの属性値を変更してください。
[assembly: AssemblyTitle("OutlookFileManager2013")]
[assembly: AssemblyDescription("Outlook FileManager Core Library")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Garledex Elnelor")]
[assembly: AssemblyProduct("Outlook FileManager")]
[assembly: AssemblyCopyright("Copyright © 2015")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// ComVisible を false に設定すると、その型はこのアセンブリ内で COM コンポーネントから 
// 参照不可能になります。COM からこのアセンブリ内の型にアクセスする場合は、
// その型の ComVisible 属性を true に設定してください。
[assembly: ComVisible(false)]

// 次の GUID は、このプロジェクトが COM に公開される場合の、typelib の ID です
[assembly: Guid("aae6c8c2-8bc7-4b8a-a5b8-2a37571cb8fb")]

// アセンブリのバージョン情報は次の 4 つの値で構成されています:
//
//      メジャー バージョン
//      マイナー バージョン 
//      ビルド番号
//      Revision
//

[assembly: AssemblyVersion("15.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
