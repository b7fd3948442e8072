namespace VoidSignals
{
}
