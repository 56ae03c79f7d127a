namespace FenveTor.Hyperion.Business.WebApi.Supports
{
    public abstract class JsonServiceBase
    {
        public void BeforeInvokeWebApi(string messageName)
        {
            OnBeforeInvokeWebApi(messageName);
        }


        protected TPayload GetContextParam<TPayload>(string paramName)
        {
            return (TPayload) Api.GetContextRequestParam(paramName, typeof (TPayload));
        }


        protected virtual void OnBeforeInvokeWebApi(string messageName)
        {
        }
    }
}
