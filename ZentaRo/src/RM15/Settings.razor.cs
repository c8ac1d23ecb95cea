namespace ZentaRo.Pages.RM15
{
}
