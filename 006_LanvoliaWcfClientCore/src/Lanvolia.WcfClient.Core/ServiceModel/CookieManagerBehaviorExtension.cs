/*
 * Lets an application's WCF configuration name the cookie manager as an endpoint behaviour. Each
 * creation returns a new CookieManagerEndpointBehavior.
 */
using System;
using System.ServiceModel.Configuration;

namespace Lanvolia.WcfClient.Core.ServiceModel
{
    public class CookieManagerBehaviorExtension : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get { return typeof(CookieManagerEndpointBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new CookieManagerEndpointBehavior();
        }
    }
}
