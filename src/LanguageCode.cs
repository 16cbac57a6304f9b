/// <summary>
/// The languages the texts come in; the order is the column order of Resources/Language.tsv.
/// </summary>
public enum LanguageCode
{
    SV,
    EN,
    FR,
    IT,
    DE,
    ES,
    PT,
    NL,
    PL,
    ZH,
    RU,
    NO,
    PT_BR
}
